// Stand-in for Unity's built-in components (namespaces UnityEngine, UnityEngine.UI,
// UnityEngine.EventSystems): renderers, animator, audio, 2D colliders and raycast, and the UI
// widgets, each holding the state the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class AnimationClip : Object { public float length = 1f; }
    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = new AnimationClip[0]; }

    public class Renderer : Component { public int sortingOrder; }
    public class SpriteRenderer : Renderer { public Sprite sprite; }
    public class MeshRenderer : Renderer { }
    public class Canvas : Behaviour { public int sortingOrder; }
    public class CanvasGroup : Component { public bool blocksRaycasts = true; }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        /// <summary>The state last asked for with Play.</summary>
        public string state;
        /// <summary>
        /// Only records the name; unlike Unity's Animator, nothing plays and the controller is
        /// never consulted.
        /// </summary>
        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        /// <summary>The clips played, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        /// <summary>
        /// Only records the clip; no sound plays and volume is not applied, unlike Unity, which
        /// plays the clip at once.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class Rigidbody2D : Component { }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual bool Cross(Vector2 from, Vector2 to, out float t) { t = 0; return false; }
        public Vector2 center => (Vector2)(transform.position + (Vector3)offset);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override bool Cross(Vector2 a, Vector2 b, out float t)
        {
            // slab test of the segment a..b against the box
            float t0 = 0, t1 = 1;
            var c = center;
            float[] lo = { c.x - size.x / 2, c.y - size.y / 2 }, hi = { c.x + size.x / 2, c.y + size.y / 2 };
            float[] p = { a.x, a.y }, d = { b.x - a.x, b.y - a.y };
            t = 0;
            for (int i = 0; i < 2; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f) { if (p[i] < lo[i] || p[i] > hi[i]) return false; continue; }
                float u = (lo[i] - p[i]) / d[i], v = (hi[i] - p[i]) / d[i];
                if (u > v) (u, v) = (v, u);
                t0 = Math.Max(t0, u); t1 = Math.Min(t1, v);
                if (t0 > t1) return false;
            }
            t = t0;
            return true;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool Cross(Vector2 a, Vector2 b, out float t)
        {
            var c = center;
            float dx = b.x - a.x, dy = b.y - a.y, fx = a.x - c.x, fy = a.y - c.y;
            t = 0;
            if (fx * fx + fy * fy <= radius * radius) return true;
            float A = dx * dx + dy * dy, B = 2 * (fx * dx + fy * dy), C = fx * fx + fy * fy - radius * radius;
            float disc = B * B - 4 * A * C;
            if (A == 0 || disc < 0) return false;
            t = (-B - (float)Math.Sqrt(disc)) / (2 * A);
            return t >= 0 && t <= 1;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        /// <summary>The nearest enabled collider of an active object that the segment crosses.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var end = new Vector2(origin.x + direction.x * distance, origin.y + direction.y * distance);
            var hit = new RaycastHit2D();
            float best = float.MaxValue;
            // Layers and layer masks do not exist in this stub, so every enabled collider can be
            // hit; Unity's default mask skips the Ignore Raycast layer.
            foreach (var go in Engine.objects.ToList())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.OfType<Collider2D>())
                        if (c.enabled && c.Cross(origin, end, out float t) && t < best) { best = t; hit = new RaycastHit2D { collider = c, distance = t * distance }; }
            return hit;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public Sprite sprite; public Color color = Color.white; }
    /// <summary>
    /// Has no onClick event here, unlike Unity's Button, so clicks cannot be simulated through it.
    /// </summary>
    public class Button : Behaviour { public bool interactable = true; }

    public class Slider : Behaviour
    {
        [SerializeField] float _value, _min, _max = 1f;
        public float minValue { get => _min; set { _min = value; this.value = _value; } }
        public float maxValue { get => _max; set { _max = value; this.value = _value; } }
        /// <summary>Always within minValue..maxValue.</summary>
        public float value { get => _value; set => _value = Mathf.Clamp(value, _min, _max); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { public GameObject pointerDrag; }
    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
}
