// Stand-in for the spine-unity skeleton animation runtime, written here. It animates and draws
// nothing: it keeps the tracks, tint and flips that the scripts set, so the host can show them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SkeletonRenderer : MonoBehaviour
{
    public Spine.Skeleton skeleton { get; private set; }

    protected virtual void Awake() { skeleton = new Spine.Skeleton(); }
}

public class SkeletonAnimation : SkeletonRenderer
{
    public bool loop;
    public float timeScale = 1;

    public Spine.AnimationState state { get; private set; }

    /// <summary>The animation on track 0; setting it puts that animation there with loop.</summary>
    public string AnimationName
    {
        get
        {
            var entry = state.GetCurrent(0);
            return entry == null ? null : entry.Animation;
        }
        set { state.SetAnimation(0, value, loop); }
    }

    protected override void Awake()
    {
        base.Awake();
        state = new Spine.AnimationState();
    }
}

public class SkeletonUtility : MonoBehaviour { }

namespace Spine
{
    public class Skeleton
    {
        public float R = 1, G = 1, B = 1, A = 1;
        public bool FlipX, FlipY;
    }

    public class TrackEntry
    {
        public int TrackIndex;
        public string Animation;
        public bool Loop;
    }

    public class AnimationState
    {
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        readonly SortedDictionary<int, TrackEntry> tracks = new SortedDictionary<int, TrackEntry>();

        public event CompleteDelegate Complete;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return tracks[trackIndex] = new TrackEntry { TrackIndex = trackIndex, Animation = animationName, Loop = loop };
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }

        public void ClearTrack(int trackIndex) { tracks.Remove(trackIndex); }
        public void ClearTracks() { tracks.Clear(); }

        /// <summary>Stand-in addition for the host: the tracks in order.</summary>
        public IEnumerable<TrackEntry> Tracks { get { return tracks.Values.ToList(); } }
    }
}
