// Stand-in for the Spine runtime types the game's scripts use: blank skeletons that keep the animation
// and loop that were set, give every animation the same length and raise no events of their own.
using UnityEngine;

namespace Spine
{
    public enum MixPose
    {
    }

    public enum MixDirection
    {
    }

    public class AtlasPage
    {
    }

    public class Skeleton
    {
    }

    public class ExposedList<T>
    {
    }

    public class EventData
    {
        public string name;
    }

    public class Event
    {
        public EventData Data { get; }
    }

    public class Animation
    {
        public float duration;
    }

    public class TrackEntry
    {
        public Animation animation;
        public bool Loop;
        public float AnimationStart, AnimationEnd;
    }

    public class AnimationState
    {
        /// <summary>The length every placeholder animation has.</summary>
        public const float DefaultDuration = 0.5f;

        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        private TrackEntry current;

#pragma warning disable CS0067
        public event TrackEntryEventDelegate Event;
#pragma warning restore CS0067

        public TrackEntry GetCurrent(int trackIndex) => trackIndex == 0 ? current : null;

        internal void SetAnimation(string name, bool loop)
        {
            current = string.IsNullOrEmpty(name) ? null : new TrackEntry { animation = new Animation { duration = DefaultDuration }, Loop = loop, AnimationEnd = DefaultDuration };
        }
    }
}

namespace Spine.Unity
{
    public class MeshGenerator
    {
    }

    public class SkeletonDataAsset : ScriptableObject
    {
    }

    public class SkeletonUtilityBone : MonoBehaviour
    {
        public enum Mode
        {
            Follow,
            Override
        }

        public Mode mode;
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        [SerializeField] private string animationName;
        public bool loop;
        public AnimationState state = new AnimationState();

        /// <summary>Setting a new name (or the same one with another loop flag) starts it on track 0.</summary>
        public string AnimationName
        {
            get => animationName;
            set
            {
                TrackEntry entry = state.GetCurrent(0);
                if (value == animationName && entry != null && entry.Loop == loop) return;
                animationName = value;
                state.SetAnimation(value, loop);
            }
        }

        /// <summary>Blank skeletons have no pose to advance.</summary>
        public void Update(float deltaTime) { }

        private void Awake() => state.SetAnimation(animationName, loop);
    }
}
