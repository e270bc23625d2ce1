// Stand-in for the Unity engine (not the engine itself): there is no renderer and no sound
// device. Sprites and clips are named blank placeholders; renderers, animators, cameras and audio
// sources only keep what the scripts set, and what is played is recorded in EngineHost.Played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank placeholder sprite.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>A blank placeholder clip.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Material
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { color = source.color; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        // Each renderer has its own material, as the engine's .material gives.
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class Animator : Behaviour
    {
        // Parameters and triggers are run-time state: a copy made by Instantiate starts with its own.
        [System.NonSerialized] private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        /// <summary>The triggers set so far, in order (kept by the stand-in for the host).</summary>
        [System.NonSerialized] public readonly List<string> triggered = new List<string>();

        public void SetTrigger(string name) { parameters[name] = true; triggered.Add(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool v) && v;
    }

    public class Camera : Behaviour
    {
        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => EngineHost.Live().Where(g => g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => Played(clip);

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Played(clip);

        private static void Played(AudioClip clip)
        {
            string name = clip is null ? "(no clip)" : clip.name;
            EngineHost.Played.Add(name);
            EngineHost.Echo?.Invoke("sound: " + name);
        }
    }

    public class Canvas : Behaviour { }

    public struct LayerMask
    {
        private static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        /// <summary>0 for "Default"; every other name keeps the number it first got.</summary>
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            if (i >= 0 && layerName != "") return i;
            names.Add(layerName);
            return names.Count - 1;
        }
    }
}
