// Stand-in for the engine's sound, animation, particles and rendering: nothing is drawn or played, values are kept and answered.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
        public AudioClip() { }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    // Playing from Play() (or PlayDelayed) until Stop(), or until the clip's length of game time when not looping;
    // a one-shot keeps isPlaying true for its clip's length too.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        public AudioMixerGroup outputAudioMixerGroup;
        bool playing;
        float endTime, oneShotEnd = float.NegativeInfinity;

        public bool isPlaying
        {
            get { return (playing && clip != null && (loop || Time.time < endTime)) || Time.time < oneShotEnd; }
        }
        public void Play() { PlayDelayed(0f); }
        public void PlayDelayed(float delay)
        {
            playing = clip != null;
            if (playing) endTime = Time.time + delay + clip.length;
        }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null) oneShotEnd = Math.Max(oneShotEnd, Time.time + clip.length);
        }
        public void Stop() { playing = false; oneShotEnd = float.NegativeInfinity; }
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationClip() { }
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
        public void SampleAnimation(GameObject go, float time) { }
    }

    // isPlaying is true for the clip's length of game time after Play(); PlayQueued(name) adds the clip of that
    // name (this component's clip) after what is playing.
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        bool playing;
        float endTime;

        public bool isPlaying { get { return playing && Time.time < endTime; } }
        public bool Play()
        {
            playing = clip != null;
            if (playing) endTime = Time.time + clip.length;
            return playing;
        }
        public void PlayQueued(string animation)
        {
            if (clip == null || clip.name != animation) return;
            if (isPlaying) endTime += clip.length;
            else Play();
        }
        public void Stop() { playing = false; }
        public void Rewind() { if (isPlaying) endTime = Time.time + clip.length; }
        public void Sample() { }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
        public RuntimeAnimatorController() { }
        public RuntimeAnimatorController(string name, params AnimationClip[] clips) { this.name = name; animationClips = clips; }
    }

    // No state machine: triggers stay set and bools are kept.
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public HashSet<string> triggers = new HashSet<string>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        internal override void AfterCopy(Func<object, object> copy)
        {
            triggers = new HashSet<string>(triggers);
            bools = new Dictionary<string, bool>(bools);
        }
    }

    // Nothing is simulated: playing from Play() for startLifetime of game time, then stopped (stopped at first).
    public class ParticleSystem : Component
    {
        public struct Particle { public Vector3 position; }

        public Color startColor = Color.white;
        public float startLifetime = 5f, emissionRate = 10f;
        public int maxParticles = 1000;
        public bool playOnAwake = true;
        bool playing;
        float endTime;

        public bool isPlaying { get { return playing && Time.time < endTime; } }
        public bool isStopped { get { return !isPlaying; } }
        public void Play() { playing = true; endTime = Time.time + startLifetime; }
        public void Stop() { playing = false; }
        public void Clear() { }
        public int GetParticles(Particle[] particles) { return 0; }
        public void SetParticles(Particle[] particles, int size) { }
    }

    // Keeps named vectors; a copy (new Material(m), CopyPropertiesFromMaterial) copies them.
    public class Material : Object
    {
        Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public Material() { }
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; CopyPropertiesFromMaterial(source); }
        public void SetVector(string name, Vector4 value) { vectors[name] = value; }
        public Vector4 GetVector(string name) { return vectors.TryGetValue(name, out Vector4 v) ? v : new Vector4(); }
        public void CopyPropertiesFromMaterial(Material source) { vectors = new Dictionary<string, Vector4>(source.vectors); }
    }

    // materials gives this renderer its own copies of the materials set on it (one blank Material if none),
    // made on first use; a copy made by Instantiate starts from the original's current materials.
    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] shared, own;

        public Material[] materials
        {
            get
            {
                if (own == null)
                {
                    Material[] from = shared != null && shared.Length > 0 ? shared : new[] { new Material("Default-Material") };
                    own = Array.ConvertAll(from, m => m == null ? null : new Material(m));
                }
                return own;
            }
            set { shared = own = value; }
        }
        public Material material { get { return materials[0]; } set { materials = new[] { value }; } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
        internal override void AfterCopy(Func<object, object> copy) { shared = own ?? shared; own = null; }
    }

    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class MeshFilter : Component { }

    public class Sprite : Object
    {
        public Sprite() { }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
    }

    public class Canvas : Behaviour { }
    public class CanvasGroup : Component
    {
        float a = 1f;
        public float alpha { get { return a; } set { a = Mathf.Clamp01(value); } }
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.Audio
{
    // Keeps the floats set on it (GetFloat answers whether one was set) and the snapshot last transitioned to.
    public class AudioMixer : Object
    {
        public AudioMixerSnapshot currentSnapshot;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public AudioMixer() { }
        public AudioMixer(string name) { this.name = name; }
        public bool SetFloat(string name, float value) { floats[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return floats.TryGetValue(name, out value); }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixerGroup() { }
        public AudioMixerGroup(string name) { this.name = name; }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer;
        public AudioMixerSnapshot() { }
        public AudioMixerSnapshot(AudioMixer mixer, string name) { audioMixer = mixer; this.name = name; }
        public void TransitionTo(float timeToReach) { if (audioMixer != null) audioMixer.currentSnapshot = this; }
    }
}
