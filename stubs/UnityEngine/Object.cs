// Stand-in for Unity's engine: objects, game objects, components, behaviours and transforms.
// Plain: no physics and no drawing. The life cycle runs in StandIn.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        internal bool destroyed;
        public virtual string name { get; set; }

        public int GetInstanceID() { return id; }

        // A game object goes with its children; a component leaves its object.
        public static void Destroy(Object obj)
        {
            // Takes effect at once, unlike Unity, which delays destruction until the end of the
            // current frame, so here the object equals null right after the call.
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c && !c.destroyed)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object obj) { return obj != null; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return id; }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            StandIn.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) StandIn.AwakeActive();
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            if (component is Transform rect)
            {
                // A UI object's RectTransform takes the place of its Transform.
                rect.position = transform.position;
                rect.parent = transform.parent;
                foreach (Transform child in transform.children.ToList()) child.parent = rect;
                transform.parent = null;
                components.Remove(transform);
                transform = rect;
            }
            components.Add(component);
            if (component is MonoBehaviour behaviour) StandIn.Serialize(behaviour);
            StandIn.AwakeActive();
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        // Calls the method, whatever its access, on each MonoBehaviour of this object; a text
        // value is converted to the method's parameter type.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                received |= !behaviour.destroyed && StandIn.Call(behaviour, methodName, new[] { value });
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only, unlike Unity, where a slash in the name is read as a
            // path through the hierarchy.
            return StandIn.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyTree();
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
            transform.parent = null;
            StandIn.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            StandIn.Routine running = new StandIn.Routine { owner = this, body = routine };
            running.Advance();
            if (!running.done) StandIn.routines.Add(running);
            return new Coroutine();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            StandIn.routines.Add(new StandIn.Routine { owner = this, method = methodName, rate = repeatRate, wake = StandIn.time + time, frame = StandIn.frame });
        }

        public void CancelInvoke()
        {
            foreach (StandIn.Routine r in StandIn.routines)
                if (r.owner == this && r.method != null) r.done = true;
        }
    }

    // Moving a transform moves its children by the same offset.
    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Changing rotation here leaves the children where they are, unlike Unity, which turns
        /// them with their parent.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 offset = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children) child.position = child.position + offset;
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
                parentTransform = value;
                if (!ReferenceEquals(value, null)) value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
    }

    public class RectTransform : Transform { }
}
