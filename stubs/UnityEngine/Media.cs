// Stands in for Unity's engine: Renderer, Material, Camera, AudioSource and AudioClip (nothing is drawn or heard).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material shared;

        // The getter gives this renderer its own copy of a shared material, once.
        public Material material
        {
            get
            {
                if (shared == null || shared.owner != this)
                    shared = new Material(shared == null ? "Default-Material" : shared.name + " (Instance)", shared) { owner = this };
                return shared;
            }
            set { shared = value; }
        }
    }

    public sealed class Material : Object
    {
        internal Renderer owner;
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        internal Material(string name, Material source = null)
        {
            this.name = name;
            if (source == null) return;
            color = source.color;
            foreach (var pair in source.floats) floats[pair.Key] = pair.Value;
        }

        public Color color { get; set; } = Color.white;

        public void SetFloat(string name, float value) { floats[name] = value; }
    }

    // A perspective camera (60 degrees high, 16:9) looking along its forward axis.
    public class Camera : Behaviour
    {
        public Vector3 ViewportToWorldPoint(Vector3 viewport)
        {
            var rotation = transform.rotation;
            float height = 2 * viewport.z * System.MathF.Tan(30 * System.MathF.PI / 180), width = height * 16 / 9;
            Vector3 forward = Transform.Rotate(rotation, new Vector3(0, 0, viewport.z));
            Vector3 right = Transform.Rotate(rotation, new Vector3((viewport.x - 0.5f) * width, 0, 0));
            Vector3 up = Transform.Rotate(rotation, new Vector3(0, (viewport.y - 0.5f) * height, 0));
            return transform.position + forward + right + up;
        }
    }

    public class AudioSource : Behaviour
    {
        // What PlayOneShot played, in order.
        internal readonly List<AudioClip> played = new List<AudioClip>();

        public float volume { get; set; } = 1;

        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
    }

    public sealed class AudioClip : Object
    {
        internal AudioClip() { }
    }
}
