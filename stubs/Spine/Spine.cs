// Stand-in for the Spine skeleton-animation runtime (Spine.AnimationState, TrackEntry, Skeleton, Event …)
// and its Unity components (SkeletonAnimation, SkeletonDataAsset). There is no art: every animation lasts a
// fixed time (SkeletonDataAsset.animationDuration, 1 s) of frames driven by SkeletonAnimation.Update, and
// raises Start / Event / Complete as real Spine does. A one-shot (non-looping) animation raises one
// Event named "hit" at its middle.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string Name;
        public float Duration;
        public Animation(string name, float duration) { Name = name; Duration = duration; }
        public override string ToString() { return Name; }
    }

    public class EventData
    {
        public string Name;
        public EventData(string name) { Name = name; }
        public override string ToString() { return Name; }
    }

    public class Event
    {
        public EventData Data;
        public Event(EventData data) { Data = data; }
        public override string ToString() { return Data.Name; }
    }

    public class AtlasPage
    {
    }

    public class SkeletonData
    {
        public string Name;
        public float DefaultDuration = 1f;
        // Length in seconds per animation name; names not listed last DefaultDuration.
        public readonly Dictionary<string, float> Durations = new Dictionary<string, float>();

        public Animation FindAnimation(string name)
        {
            float d;
            return new Animation(name, Durations.TryGetValue(name, out d) ? d : DefaultDuration);
        }
    }

    public class AnimationStateData
    {
        public SkeletonData SkeletonData;
        public float DefaultMix;
        readonly Dictionary<string, float> mixes = new Dictionary<string, float>();

        public AnimationStateData(SkeletonData skeletonData) { SkeletonData = skeletonData; }
        public void SetMix(string fromName, string toName, float duration) { mixes[fromName + "\n" + toName] = duration; }

        public float GetMix(string fromName, string toName)
        {
            float d;
            return mixes.TryGetValue(fromName + "\n" + toName, out d) ? d : DefaultMix;
        }
    }

    public class Skeleton
    {
        public string Skin;
        public float Time;
        // Attachments set by name over the setup pose, per slot.
        public readonly Dictionary<string, string> Attachments = new Dictionary<string, string>();

        public Skeleton(SkeletonData data) { }

        public void SetAttachment(string slotName, string attachmentName) { Attachments[slotName] = attachmentName; }
        public void SetSlotsToSetupPose() { Attachments.Clear(); }
        public void SetSkin(string skinName) { Skin = skinName; }
        public void Update(float delta) { Time += delta; }
    }

    public class TrackEntry
    {
        public Animation Animation;
        public bool Loop;
        public float Delay, Time, LastTime, EndTime, TimeScale = 1;
        internal TrackEntry next;

        public event AnimationState.StartEndDelegate Start;

        internal void OnStart(AnimationState s, int i) { if (Start != null) Start(s, i); }
        public override string ToString() { return Animation == null ? "<none>" : Animation.Name; }
    }

    public class AnimationState
    {
        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event StartEndDelegate Start;
        public event EventDelegate Event;
        public event CompleteDelegate Complete;

        public AnimationStateData Data;
        public float TimeScale = 1;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(AnimationStateData data) { Data = data; }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry cur = tracks[i];
                if (cur == null) continue;
                float last = cur.Time, end = cur.EndTime;
                cur.LastTime = last;
                cur.Time += delta * cur.TimeScale;
                if (!cur.Loop && last < end / 2 && cur.Time >= end / 2)
                {
                    Event e = new Event(new EventData("hit"));
                    if (Event != null) Event(this, i, e);
                    if (GetCurrent(i) != cur) continue;
                }
                bool complete = cur.Loop ? end > 0 && (int)(cur.Time / end) > (int)(last / end) : last < end && cur.Time >= end;
                if (complete)
                {
                    int count = end > 0 ? (int)(cur.Time / end) : 1;
                    if (Complete != null) Complete(this, i, count);
                    // A handler may have set or cleared this track.
                    if (GetCurrent(i) != cur) continue;
                }
                TrackEntry next = cur.next;
                if (next != null)
                {
                    next.Time = cur.Time - next.Delay;
                    if (next.Time >= 0) SetCurrent(i, next);
                }
                else if (!cur.Loop && cur.Time >= end) ClearTrack(i);
            }
        }

        public void ClearTrack(int trackIndex)
        {
            TrackEntry cur = GetCurrent(trackIndex);
            if (cur == null) return;
            tracks[trackIndex] = null;
        }

        void SetCurrent(int index, TrackEntry entry)
        {
            while (tracks.Count <= index) tracks.Add(null);
            TrackEntry old = tracks[index];
            if (old != null)
            {
                old.next = null;
            }
            tracks[index] = entry;
            entry.OnStart(this, index);
            if (Start != null) Start(this, index);
        }

        TrackEntry NewEntry(string animationName, bool loop)
        {
            Animation a = Data.SkeletonData.FindAnimation(animationName);
            return new TrackEntry { Animation = a, Loop = loop, EndTime = a.Duration };
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = NewEntry(animationName, loop);
            SetCurrent(trackIndex, entry);
            return entry;
        }

        // Queues the animation after the last one on the track; a delay of 0 or less counts from that one's end.
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = NewEntry(animationName, loop);
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                SetCurrent(trackIndex, entry);
                return entry;
            }
            while (last.next != null) last = last.next;
            last.next = entry;
            if (delay <= 0) delay += last.EndTime - Data.GetMix(last.Animation.Name, animationName);
            entry.Delay = delay;
            return entry;
        }
    }
}

// Spine's data asset (the exported skeleton); the skeleton and animation data are built on first use.
public class SkeletonDataAsset : ScriptableObject
{
    public float animationDuration = 1f;
    public float defaultMix;
    Spine.SkeletonData skeletonData;
    Spine.AnimationStateData stateData;

    public void Clear()
    {
        skeletonData = null;
        stateData = null;
    }

    public Spine.SkeletonData GetSkeletonData(bool quiet)
    {
        if (skeletonData == null) skeletonData = new Spine.SkeletonData { Name = name, DefaultDuration = animationDuration };
        return skeletonData;
    }

    public Spine.AnimationStateData GetAnimationStateData()
    {
        if (stateData == null) stateData = new Spine.AnimationStateData(GetSkeletonData(false)) { DefaultMix = defaultMix };
        return stateData;
    }
}

// Spine's Unity component: plays animations of its skeletonDataAsset, advanced each frame by timeScale.
public class SkeletonAnimation : MonoBehaviour
{
    // A prefab always comes with its data asset; so does this component.
    public SkeletonDataAsset skeletonDataAsset = new SkeletonDataAsset();
    public string initialSkinName;
    public bool loop;
    public float timeScale = 1;
    [System.NonSerialized] public bool valid;
    [SerializeField] string _animationName;
    Spine.Skeleton _skeleton;
    Spine.AnimationState _state;
    Spine.TrackEntry _nameEntry;

    // Built by Awake, or on first use while the object has not been awake yet (inactive).
    public Spine.Skeleton skeleton { get { if (_skeleton == null) Reset(); return _skeleton; } }
    public Spine.AnimationState state { get { if (_state == null) Reset(); return _state; } }

    // Track 0's animation; setting it plays that animation with the current `loop`, null or "" stops it.
    public string AnimationName
    {
        get
        {
            Spine.TrackEntry e = state.GetCurrent(0);
            return e == null ? null : e.Animation.Name;
        }
        set
        {
            _animationName = value;
            if (!string.IsNullOrEmpty(value) && value == AnimationName) return;
            if (string.IsNullOrEmpty(value)) { state.ClearTrack(0); _nameEntry = null; }
            else _nameEntry = state.SetAnimation(0, value, loop);
        }
    }

    public virtual void Awake()
    {
        if (_state == null) Reset();
    }

    // Rebuilds the skeleton and the animation state from skeletonDataAsset (listeners on the old state are dropped).
    public virtual void Reset()
    {
        if (skeletonDataAsset == null) skeletonDataAsset = new SkeletonDataAsset();
        _skeleton = new Spine.Skeleton(skeletonDataAsset.GetSkeletonData(false));
        if (!string.IsNullOrEmpty(initialSkinName)) _skeleton.SetSkin(initialSkinName);
        _state = new Spine.AnimationState(skeletonDataAsset.GetAnimationStateData());
        valid = true;
        _nameEntry = null;
        if (!string.IsNullOrEmpty(_animationName)) _nameEntry = _state.SetAnimation(0, _animationName, loop);
    }

    public virtual void Update()
    {
        if (_state == null) return;
        // The `loop` field keeps following the animation started through AnimationName.
        if (_nameEntry != null && _state.GetCurrent(0) == _nameEntry) _nameEntry.Loop = loop;
        float delta = Time.deltaTime * timeScale;
        _skeleton.Update(delta);
        _state.Update(delta);
    }
}
