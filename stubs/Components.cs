// Stand-in for the Unity engine, not the engine: animator parameters and clip events, particles,
// audio, renderers, cameras, post-processing volumes and the UI values that the scripts set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal Dictionary<string, object> parameters = new Dictionary<string, object>();
        internal Func<string, IReadOnlyDictionary<string, object>, string[]> clips;
        List<(string name, int frame)> pending = new List<(string, int)>();

        public void SetBool(string name, bool value)
        {
            if (value && !(parameters.TryGetValue(name, out var old) && (bool)old))
                pending.Add((name, Engine.frame));
            parameters[name] = value;
        }

        public void SetInteger(string name, int value) => parameters[name] = value;

        public void SetTrigger(string name)
        {
            // In Unity a trigger resets once a transition uses it; here it stays true in the
            // parameters until something sets it otherwise.
            parameters[name] = true;
            pending.Add((name, Engine.frame));
        }

        /// <summary>
        /// From the frame after a trigger or a bool turning true, the clip that the example's table
        /// matches with the parameters as they are now sends its events to this object.
        /// </summary>
        internal void SendEvents()
        {
            foreach (var p in pending.Where(p => p.frame < Engine.frame).ToList())
            {
                pending.Remove(p);
                foreach (var e in clips?.Invoke(p.name, parameters) ?? new string[0])
                    gameObject.SendMessage(e, null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class ParticleSystem : Component
    {
        internal int emitted;
        public void Emit(int count) => emitted += count;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        internal List<string> played = new List<string>();

        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        public void Play() => played.Add(clip.name);
        public void PlayOneShot(AudioClip clip) => played.Add(clip.name);
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        public Material material { get; } = new Material();
    }

    public class Camera : Behaviour { }

    /// <summary>Editor drawing: the stand-in draws nothing and never calls OnDrawGizmosSelected.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        internal Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            // Always true here, whatever the name; Unity returns false when the mixer has no
            // exposed parameter of that name.
            return true;
        }
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessVolume : Component
    {
        public float weight { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        float max = 1f, current;

        /// <summary>The value stays within 0..maxValue.</summary>
        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                this.value = current;
            }
        }

        public float value
        {
            get => current;
            // Unity's Slider clamps between minValue and maxValue; this stub has no minValue and
            // always uses 0 as the floor.
            set => current = Math.Clamp(value, 0f, Math.Max(max, 0f));
        }

        public float normalizedValue => max > 0f ? current / max : 0f;
    }

    public class Image : Component
    {
        public Color color { get; set; } = Color.white;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text { get; set; } = "";
    }

    public class TMP_Dropdown : UnityEngine.Component
    {
        public class OptionData
        {
            public string text;
            public override string ToString() => text;
        }

        public List<OptionData> options { get; set; } = new List<OptionData>();
        public int value { get; set; }
        public TextMeshProUGUI captionText { get; set; }

        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> options) => this.options.AddRange(options.Select(t => new OptionData { text = t }));
        public void RefreshShownValue() => captionText.text = options[value].text;
    }
}
