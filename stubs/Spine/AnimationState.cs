// Stand-in for the Spine runtime's animation state (namespace Spine): which animation plays on which track and whether it
// loops, with Complete raised from Update when an animation's time passes its end. Nothing is posed or drawn.
using System;
using System.Collections.Generic;

namespace Spine
{
    public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

    public class Animation
    {
        /// <summary>Used for an animation that the skeleton data does not list (a blank data asset lists none).</summary>
        public const float DefaultDuration = 1f;
        public string Name { get; private set; }
        public float Duration { get; set; }
        public Animation(string name, float duration) { Name = name; Duration = duration; }
    }

    public class SkeletonData
    {
        public List<Animation> Animations = new List<Animation>();

        /// <summary>The listed animation of that name; where the data lists none (no skeleton file ships), any named
        /// animation plays for Animation.DefaultDuration seconds. Null where the name is empty or the list lacks it.</summary>
        public Animation FindAnimation(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Animation found = Animations.Find(a => a.Name == name);
            return found ?? (Animations.Count == 0 ? new Animation(name, Animation.DefaultDuration) : null);
        }
    }

    public class AnimationStateData
    {
        public SkeletonData SkeletonData { get; private set; }
        public AnimationStateData(SkeletonData skeletonData) { SkeletonData = skeletonData; }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float Time { get; set; }
        public float EndTime { get { return Animation.Duration; } }
    }

    public class AnimationState
    {
        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        internal object Owner;
        public AnimationStateData Data { get; private set; }
        public event CompleteDelegate Complete;

        public AnimationState(AnimationStateData data) { Data = data; }

        public TrackEntry GetCurrent(int trackIndex) { return trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null; }

        /// <summary>Plays the named animation on the track from its start, replacing what played there.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = Data.SkeletonData.FindAnimation(animationName);
            if (animation == null) throw new ArgumentException("Animation not found: " + animationName, "animationName");
            while (tracks.Count <= trackIndex) tracks.Add(null);
            var entry = new TrackEntry { Animation = animation, Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Moves every track's time on; Complete fires each time a looping animation wraps, and once when a
        /// non-looping one reaches its end (it then holds there, still current).</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null) continue;
                float before = entry.Time, end = entry.EndTime;
                entry.Time += delta;
                int loops;
                if (end <= 0f) loops = entry.Time > before && (entry.Loop || before <= 0f) ? 1 : 0;
                else if (entry.Loop) loops = (int)(entry.Time / end) - (int)(before / end);
                else loops = before < end && entry.Time >= end ? 1 : 0;
                for (int n = 1; n <= loops && tracks[i] == entry; n++)
                    Complete?.Invoke(this, i, end > 0f ? (int)(before / end) + n : n);
            }
        }
    }
}
