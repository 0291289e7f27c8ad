// Stand-in for Unity's engine: the built-in components the game uses, as plain data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }

    public class Renderer : Behaviour
    {
        /// <summary>
        /// Centred on the position with the scale as its size, unlike Unity, which bounds the
        /// rendered mesh in world space.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
    }
    public class MeshRenderer : Renderer { }

    // Forces are not simulated; an explosion only lifts the body.
    public class Rigidbody : Component
    {
        public float mass = 1;
        public bool isKinematic;
        public Vector3 velocity;

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            velocity.y += explosionForce / mass;
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out bool value) && value; }
        public void SetTrigger(string name) { parameters[name] = true; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public int priority = 128;
        /// <summary>
        /// Prints the clip's name instead of playing it.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("Sound: " + clip.name); }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
}
