// Stand-in for the Spine runtime (Spine, Spine.Unity): a SkeletonAnimation whose state keeps which
// animation plays on each track; nothing is drawn or timed.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public string animationName;
        public bool loop;
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> _tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return _tracks[trackIndex] = new TrackEntry { animationName = animationName, loop = loop };
        }

        public TrackEntry GetCurrent(int trackIndex) => _tracks.TryGetValue(trackIndex, out var entry) ? entry : null;
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public AnimationState state = new AnimationState();
    }
}
