// Stand-in for the Spine runtime: AnimationState and TrackEntry remember the clips asked for,
// Skeleton its colour, and Spine.Unity.SkeletonAnimation holds them. No clip is played.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public string animation { get; internal set; }
        public bool loop { get; internal set; }
        public float timeScale = 1f;
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = new TrackEntry { animation = animationName, loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return tracks.TryGetValue(trackIndex, out TrackEntry entry) ? entry : null;
        }
    }

    public class Skeleton
    {
        public Color color { get; private set; } = Color.white;

        public void SetColor(Color color)
        {
            this.color = color;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        [NonSerialized]
        public Spine.AnimationState state;
        [NonSerialized]
        public Skeleton skeleton;
        public float timeScale = 1f;

        public Skeleton Skeleton
        {
            get { return skeleton; }
        }

        // Each object, copies too, gets its own state and skeleton.
        void Awake()
        {
            state = new Spine.AnimationState();
            skeleton = new Skeleton();
        }
    }
}
