// A stand-in for the Unity engine, not Unity's code: animator parameters, audio without a device,
// and the renderer and camera pieces that the game's scripts touch. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }

    public class AnimatorControllerParameter
    {
        internal float value;
        public string name;
        public AnimatorControllerParameterType type;
    }

    /// <summary>Parameters by name; a trigger stays set until it is reset.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, AnimatorControllerParameter> values = new Dictionary<string, AnimatorControllerParameter>();

        public AnimatorControllerParameter[] parameters => new List<AnimatorControllerParameter>(values.Values).ToArray();

        void Set(string name, AnimatorControllerParameterType type, float value)
        {
            if (!values.ContainsKey(name))
            {
                values[name] = new AnimatorControllerParameter { name = name, type = type };
            }
            values[name].value = value;
        }

        public void SetBool(string name, bool value) => Set(name, AnimatorControllerParameterType.Bool, value ? 1 : 0);
        public void SetFloat(string name, float value) => Set(name, AnimatorControllerParameterType.Float, value);
        public void SetInteger(string name, int value) => Set(name, AnimatorControllerParameterType.Int, value);
        public void SetTrigger(string name) => Set(name, AnimatorControllerParameterType.Trigger, 1);
        public void ResetTrigger(string name) => Set(name, AnimatorControllerParameterType.Trigger, 0);
        public float GetFloat(string name) => values.TryGetValue(name, out AnimatorControllerParameter p) ? p.value : 0;
        public bool GetBool(string name) => GetFloat(name) != 0;
        public int GetInteger(string name) => (int)GetFloat(name);
    }

    public class AudioClip : Object
    {
        // Seconds; the host sets it, as blank clips have none.
        public float length;
    }

    public enum AudioType
    {
        OGGVORBIS = 14
    }

    /// <summary>No sound device: it remembers what it plays so that a host can see it.</summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        double startsAt;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public bool isPlaying => playing && Engine.time >= startsAt - 1e-6;

        public void Play() => PlayDelayed(0);

        public void PlayDelayed(float delay)
        {
            playing = true;
            startsAt = Engine.time + delay;
        }

        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);

        // A new object plays the clip and goes when it ends.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Object.Destroy(go, clip.length);
        }
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Camera : Behaviour
    {
    }

    public class AnimationCurve
    {
    }

    public class AnimationClip : Object
    {
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
