// Stand-in for Unity's player loop and scene manager. The host registers scene builders in build
// order and runs frames of FrameTime seconds; Awake, Start, Update, invokes and coroutines run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class StandIn
    {
        public const float FrameTime = 0.02f;
        public static bool QuitRequested;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static int frame, activeScene = -1, pendingScene = -1;
        internal static double time;
        static bool loading;

        // An invoke (method set) or a coroutine (body set).
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public float rate;
            public double wake;
            public int frame;
            public bool done;

            public void Step()
            {
                if (done || owner.destroyed || frame >= StandIn.frame || time + 1e-6 < wake) { done |= owner.destroyed; return; }
                if (method == null) { Advance(); return; }
                wake += rate;
                Call(owner, method);
            }

            public void Advance()
            {
                try { done = !body.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); done = true; }
                frame = StandIn.frame;
                wake = !done && body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            }
        }

        public static void Reset()
        {
            foreach (GameObject o in objects.ToList()) Object.Destroy(o);
            routines.Clear();
            scenes.Clear();
            Input.held.Clear();
            frame = 0;
            time = 0;
            activeScene = pendingScene = -1;
            Time.timeScale = 1;
            AudioListener.pause = QuitRequested = false;
        }

        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        // The key is held for one frame.
        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Frame();
            Input.held.Remove(key);
        }

        public static void Frame()
        {
            if (pendingScene >= 0) LoadPending();
            frame++;
            // Every frame lasts a fixed FrameTime of unscaled time, whereas Unity's frames vary in
            // length.
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            for (List<MonoBehaviour> due; (due = Behaviours().Where(b => b.awoken && !b.started).ToList()).Count > 0; )
                foreach (MonoBehaviour b in due)
                    if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList())
                if (Runs(b)) Call(b, "Update");
            foreach (Routine r in routines.ToList()) r.Step();
            routines.RemoveAll(r => r.done);
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled);
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static void LoadPending()
        {
            activeScene = pendingScene;
            pendingScene = -1;
            foreach (GameObject o in objects.ToList()) Object.Destroy(o);
            loading = true;
            try { scenes[activeScene].Value(); }
            finally { loading = false; }
            AwakeActive();
        }

        // Awake once, when a behaviour first sits on an active object; while a scene loads, after
        // its builder returns.
        internal static void AwakeActive()
        {
            if (loading) return;
            foreach (GameObject o in objects.Where(o => o.activeInHierarchy).ToList())
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                    if (!b.awoken && !b.destroyed) { b.awoken = true; Call(b, "Awake"); }
        }

        // Calls a method by name whatever its access; an error is logged and play goes on.
        internal static bool Call(MonoBehaviour b, string name, object[] args = null)
        {
            MethodInfo method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            ParameterInfo[] parameters = method.GetParameters();
            if (parameters.Length == 1 && args[0] is string text && parameters[0].ParameterType != typeof(string))
                args = new[] { Convert.ChangeType(text, parameters[0].ParameterType, CultureInfo.InvariantCulture) };
            try { method.Invoke(b, parameters.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
            return true;
        }

        // Public or [SerializeField] fields that are null get an empty array, list or
        // [Serializable] class, as Unity's serializer gives them.
        internal static void Serialize(object target)
        {
            foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type type = field.FieldType;
                if (!(field.IsPublic || field.IsDefined(typeof(SerializeField))) || field.GetValue(target) != null) continue;
                object value = null;
                if (type == typeof(string)) value = "";
                else if (type.IsArray) value = Array.CreateInstance(type.GetElementType(), 0);
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(type);
                else if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    value = Activator.CreateInstance(type);
                    Serialize(value);
                }
                if (value != null) field.SetValue(target, value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
        /// <summary>
        /// Returns every root object held, whatever this scene's index or name; Unity gives only
        /// the roots of the scene it is called on.
        /// </summary>
        public GameObject[] GetRootGameObjects() { return StandIn.objects.Where(o => o.transform.parent == null).ToArray(); }
    }

    // A load takes effect at the start of the next frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { LoadScene(StandIn.scenes.FindIndex(s => s.Key == sceneName)); }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= StandIn.scenes.Count) Debug.LogError("Scene " + sceneBuildIndex + " couldn't be loaded");
            else StandIn.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = StandIn.activeScene, name = StandIn.activeScene < 0 ? null : StandIn.scenes[StandIn.activeScene].Key };
        }
    }
}
