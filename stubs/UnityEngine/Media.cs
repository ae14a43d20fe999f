// Stand-in for Unity's media and UI parts: kept as state a run can read, with no real sound or drawing.
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { color = source.color; name = source.name; }
    }

    public class Renderer : Behaviour
    {
        Material shared;
        [NonSerialized] bool own;
        // Each renderer gets its own copy of its material on first read, as in Unity.
        public Material material
        {
            get { if (!own && shared != null) { shared = new Material(shared); own = true; } return shared; }
            set { shared = value; own = false; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 p) => positions[index] = p;
    }

    public class TrailRenderer : Renderer
    {
        public float startWidth;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class ParticleSystem : Component
    {
        public int particleCount;
        public bool isPlaying = true;
        bool emit = true;
        float size = 1, speed = 1, lifetime = 1;
        public void Emit(int count) => particleCount += count;
        public void Clear() => particleCount = 0;
        public void Play() => isPlaying = true;
        public bool enableEmission { get => emit; set => emit = value; }
        public EmissionModule emission => new EmissionModule { ps = this };
        public MainModule main => new MainModule { ps = this };
        public struct EmissionModule
        {
            internal ParticleSystem ps;
            public bool enabled { get => ps.emit; set => ps.emit = value; }
        }
        public struct MainModule
        {
            internal ParticleSystem ps;
            public float startSizeMultiplier { get => ps.size; set => ps.size = value; }
            public float startSpeedMultiplier { get => ps.speed; set => ps.speed = value; }
            public float startLifetimeMultiplier { get => ps.lifetime; set => ps.lifetime = value; }
        }
    }

    public class Animation : Behaviour
    {
        public int plays;
        public bool Play() { plays++; return true; }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        public bool loop, isPlaying;
        public int oneShots;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip c) => oneShots++;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class GUISkin : Object { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * p.z, w = h * Screen.width / Screen.height;
            return transform.position + transform.rotation * new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * l.z, w = h * Screen.width / Screen.height;
            return new Vector3((l.x / w + 1) / 2 * Screen.width, (l.y / h + 1) / 2 * Screen.height, l.z);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
