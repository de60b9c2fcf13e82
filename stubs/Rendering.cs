// Stand-in for the Unity engine's rendering, GUI, sound and animation components (Renderer, Material,
// TextMesh, Texture2D, GUI, AudioSource, ParticleSystem, Animator, Animation): nothing is drawn or
// played; each keeps the state the scripts set and read, GUI.DrawTexture records what a frame drew and
// Animation runs its clips' time and sends their events.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material own;
        public Material material { get { return own ?? (own = new Material()); } }
        /// <summary>
        /// Returns this renderer's own material, so a change affects only this renderer. Unity's
        /// sharedMaterial is the asset shared by every renderer that uses it.
        /// </summary>
        public Material sharedMaterial { get { return material; } }
        /// <summary>
        /// Here this only needs the renderer enabled and its object active. In Unity, isVisible
        /// means some camera renders the object.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

        internal override Component Copy(GameObject to)
        {
            var r = (Renderer)base.Copy(to);
            r.own = own == null ? null : new Material { color = own.color };
            return r;
        }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class GUISkin : Object { }

    public static class GUI
    {
        public static List<KeyValuePair<Rect, Texture>> drawn = new List<KeyValuePair<Rect, Texture>>();
        public static void DrawTexture(Rect position, Texture image) { drawn.Add(new KeyValuePair<Rect, Texture>(position, image)); }
    }

    public class AudioClip : Object { }
    public enum AudioRolloffMode { Linear }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, playOnAwake = true;
        public AudioRolloffMode rolloffMode;
        bool playing;

        public bool isPlaying { get { return playing && clip != null; } }
        public void Play() { playing = true; }
        public void PlayDelayed(float delay) { playing = true; }
        public void PlayOneShot(AudioClip clip) { }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public class ParticleSystem : Component
    {
        public float playbackSpeed = 1, startSpeed = 5;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class Animator : Behaviour { }

    public enum WrapMode { Once, Loop }

    public sealed class AnimationEvent
    {
        public string functionName, stringParameter;
        public int intParameter;
        public float time;
    }

    public class AnimationClip : Object
    {
        public float length = 1;
        public WrapMode wrapMode;
        internal List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    public class AnimationState
    {
        public float speed = 1, time;
        public string name;
        public AnimationClip clip;
    }

    public class Animation : Behaviour, IEnumerable
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState playing;
        public AnimationClip clip;

        public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }
        public bool IsPlaying(string name) { return playing != null && playing.name == name; }
        public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { name = newName, clip = clip };
            if (this.clip == null) this.clip = clip;
        }

        public bool Play()
        {
            foreach (AnimationState s in states.Values) if (s.clip == clip) return Play(s.name);
            return false;
        }

        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            playing = s;
            s.time = 0;
            return true;
        }

        /// <summary>
        /// Switches to the clip at once with no blend. Unity's CrossFade fades the other clips out
        /// over a time.
        /// </summary>
        public void CrossFade(string animation) { if (!IsPlaying(animation)) Play(animation); }
        public void Stop() { playing = null; }

        void Update()
        {
            AnimationState s = playing;
            if (s == null) return;
            float before = s.time;
            s.time += Time.deltaTime * s.speed;
            foreach (AnimationEvent e in s.clip.events)
                if (e.time > before && e.time <= s.time)
                    SendMessage(e.functionName, e.stringParameter ?? (object)e.intParameter, SendMessageOptions.DontRequireReceiver);
            if (s.time < s.clip.length) return;
            if (s.clip.wrapMode == WrapMode.Loop) s.time %= s.clip.length;
            else if (playing == s) playing = null;
        }

        internal override Component Copy(GameObject to)
        {
            var a = (Animation)base.Copy(to);
            a.states = new Dictionary<string, AnimationState>();
            foreach (AnimationState s in states.Values) a.states[s.name] = new AnimationState { name = s.name, clip = s.clip, speed = s.speed };
            a.playing = null;
            return a;
        }
    }
}
