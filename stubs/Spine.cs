// Stand-in for the Spine runtime (namespaces Spine, Spine.Unity). The skeleton art is missing, so
// every animation is a blank one, one second long; the state records what was set.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string Name;
        public float Duration => duration;
        public float duration = 1f;
    }
    public class TrackEntry { public Animation Animation; }
    public class Skeleton
    {
        public string skin;
        public void SetSkin(string skinName) => skin = skinName;
        public void SetSlotsToSetupPose() { }
    }
    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) =>
            tracks[trackIndex] = new TrackEntry { Animation = new Animation { Name = animationName } };
        public TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out var e) ? e : null;
    }
}

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)] public class SpineAnimation : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SpineSkin : Attribute { }

    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState state { get; } = new Spine.AnimationState();
        public Spine.AnimationState AnimationState => state;
        public Spine.Skeleton skeleton { get; } = new Spine.Skeleton();
        /// <summary>Name of the animation on track 0.</summary>
        public string AnimationName => state.GetCurrent(0)?.Animation.Name;
    }
}
