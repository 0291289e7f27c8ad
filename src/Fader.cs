using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fades a full-screen overlay (this object's CanvasGroup) in and out, one fade after another in
/// call order.
/// </summary>
public class Fader : MonoBehaviour
{
    public static Fader Instance;
    CanvasGroup Overlay;
    // Each fade: the alpha to reach and the seconds it takes.
    readonly Queue<KeyValuePair<float, float>> Fades = new Queue<KeyValuePair<float, float>>();

    void Awake()
    {
        Instance = this;
        Overlay = GetComponent<CanvasGroup>();
    }

    public Fader FadeIn(float seconds)
    {
        Fades.Enqueue(new KeyValuePair<float, float>(1, seconds));
        return this;
    }

    public Fader FadeOut(float seconds)
    {
        Fades.Enqueue(new KeyValuePair<float, float>(0, seconds));
        return this;
    }

    void Update()
    {
        if (Fades.Count == 0)
        {
            return;
        }
        KeyValuePair<float, float> fade = Fades.Peek();
        float step = Time.deltaTime / fade.Value;
        Overlay.alpha = fade.Key > Overlay.alpha ? System.Math.Min(fade.Key, Overlay.alpha + step) : System.Math.Max(fade.Key, Overlay.alpha - step);
        if (Overlay.alpha == fade.Key)
        {
            Fades.Dequeue();
        }
    }
}
