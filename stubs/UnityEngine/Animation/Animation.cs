// Stand-in for UnityEngine.Animation and AnimationState (engine stand-in): clips are kept by name (a missing one is blank); a played clip runs
// on the frame clock for its length (or on, if it loops) and then stops; a queued clip starts when the playing one ends;
// nothing moves.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Animation : Behaviour, IEnumerable
    {
        [System.NonSerialized] readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s = states.FirstOrDefault(x => x.name == name);
                if (s != null || name == null) return s;
                // The prefab's clip list does not ship: a clip asked for by name is the default clip or a blank one of that name.
                AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
                states.Add(s = new AnimationState(this, c, name));
                return s;
            }
        }
        public AnimationClip GetClip(string name) { return this[name]?.clip; }
        public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            foreach (AnimationState o in states) o.Halt();
            s.Start(Time.time);
            return true;
        }
        /// <summary>Starts the clip when every playing clip has reached its end (a looping one at the end of its cycle).</summary>
        public AnimationState PlayQueued(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return null;
            float at = Time.time;
            foreach (AnimationState o in states.Where(o => o != s && o.IsPlaying())) at = Mathf.Max(at, o.EndOfCycle());
            foreach (AnimationState o in states.Where(o => o != s && o.IsPlaying())) o.stopAt = at;
            s.Start(at);
            return s;
        }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
        public void Stop() { foreach (AnimationState s in states) s.Halt(); }
        public void Stop(string name) { this[name]?.Halt(); }
        /// <summary>Applies the current pose: the stand-in has no pose to apply.</summary>
        public void Sample() { }
        public bool isPlaying { get { return states.Any(s => s.IsPlaying()); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.IsPlaying(); }
    }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public sealed class AnimationState
    {
        readonly Animation owner;
        bool playing;
        float started, stoppedTime;
        internal float stopAt = float.MaxValue;
        public string name { get; set; }
        public AnimationClip clip { get; private set; }
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        internal AnimationState(Animation owner, AnimationClip clip, string name) { this.owner = owner; this.clip = clip; this.name = name; }

        bool Loops
        {
            get
            {
                WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode;
                return mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever;
            }
        }
        internal void Start(float at) { playing = true; started = at; stopAt = float.MaxValue; }
        internal void Halt() { stoppedTime = time; playing = false; }
        internal bool IsPlaying()
        {
            float now = Time.time;
            if (!playing || now < started || now >= stopAt) return false;
            return Loops || (now - started) * Mathf.Abs(speed) < length;
        }
        internal float EndOfCycle()
        {
            float t = time;
            float left = length <= 0f ? 0f : Loops ? length - t % length : length - t;
            return Time.time + Mathf.Max(0f, left) / Mathf.Max(Mathf.Abs(speed), 1e-5f);
        }
        /// <summary>Seconds into the clip: it runs from Play on the frame clock; a clip that does not loop ends at its length.</summary>
        public float time
        {
            get
            {
                if (!playing) return stoppedTime;
                float t = Mathf.Max(0f, Mathf.Min(Time.time, stopAt) - started) * Mathf.Abs(speed);
                return Loops ? t : Mathf.Min(t, length);
            }
            set { if (playing) started = Time.time - value / Mathf.Max(Mathf.Abs(speed), 1e-5f); else stoppedTime = value; }
        }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
    }
}
