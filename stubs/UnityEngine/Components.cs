// Stand-in for Unity's built-in components and assets: Camera, Canvas, AudioSource, Animator,
// colliders, Rigidbody, renderers, materials, sprites, clips and the NavMeshAgent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float farClipPlane = 1000, fieldOfView = 60;
        public static Camera main { get { return Engine.Live().OfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }

        /// <summary>Plain perspective: pixels from the bottom left, z the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            var p = Quaternion.Unrotate(transform.eulerAngles, point - transform.position);
            float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Vector3(Screen.width / 2f + p.x / p.z * f, Screen.height / 2f + p.y / p.z * f, p.z);
        }
    }

    /// <summary>An overlay canvas: its children's positions are screen pixels.</summary>
    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores the camera and the rect's pivot, rotation and scale, and always returns
            // true; Unity returns false when the point's ray misses the rect's plane.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Plays nothing; isPlaying holds for the clip's length in real time.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip, lastClip;
        public bool mute, loop;
        public float volume = 1;
        float endsAt = -1, left;
        bool paused;

        public bool isPlaying { get { return !paused && (Time.unscaledTime < endsAt || loop && endsAt >= 0); } }
        public void Play() { Begin(clip, true); }
        public void PlayOneShot(AudioClip oneShot) { Begin(oneShot, false); }
        void Begin(AudioClip c, bool restart)
        {
            float end = Time.unscaledTime + (c == null ? 0 : c.length);
            endsAt = restart || paused ? end : Math.Max(endsAt, end);
            paused = false;
            lastClip = c;
        }
        public void Stop() { endsAt = -1; paused = false; }
        public void Pause()
        {
            if (!isPlaying) return;
            paused = true;
            left = endsAt - Time.unscaledTime;
        }
        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            endsAt = Time.unscaledTime + left;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && (bool)v; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out var v) ? (int)v : 0; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out var v) ? (float)v : 0; }
        /// <summary>
        /// The trigger stays set until ResetTrigger; in Unity a transition that uses a trigger also
        /// clears it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
    }

    public class Collider : Behaviour { }
    public class BoxCollider : Collider { public Vector3 size = Vector3.one; }
    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }
    public class Rigidbody : Component { public bool isKinematic; }

    public class Texture : Object { public Texture(string name) { this.name = name; } }

    public class Sprite : Object
    {
        public Rect rect;
        public Sprite(string name, float width = 100, float height = 100) { this.name = name; rect = new Rect(0, 0, width, height); }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Material(string name) { this.name = name; }
        public void SetColor(string property, Color color) { properties[property] = color; }
        public Color GetColor(string property) { return properties.TryGetValue(property, out var v) ? (Color)v : Color.black; }
        public void SetTexture(string property, Texture texture) { properties[property] = texture; }
        public Texture GetTexture(string property) { return properties.TryGetValue(property, out var v) ? (Texture)v : null; }
    }

    public class Renderer : Component { public Material[] materials = new Material[0]; }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight toward its destination at speed each frame.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        Vector3 destination;
        bool hasPath;
        // A path is found at once, so it is never pending.
        public bool pathPending { get { return false; } }
        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0; } }
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return hasPath = true;
        }
        internal void Move()
        {
            // Walks all the way to the destination and ignores stoppingDistance, where Unity's
            // agent stops that far short of it.
            if (hasPath) transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
        }
    }

    public class NavMeshPath { }
}
