// Stands in for the Spine runtime's animation player (namespace Spine): AnimationState and TrackEntry.
// Update(delta) advances each track's time, fires the keyed events passed, Complete at each end of
// the animation (every loop), and moves on to the queued entry; End goes to an entry when it is
// replaced or cleared, Start to the new one. Entry listeners run before the state's.
using System.Collections.Generic;

namespace Spine
{
    public class TrackEntry
    {
        public AnimationState.TrackEntryDelegate Start, End, Complete;
        public AnimationState.TrackEntryEventDelegate Event;

        public Animation Animation { get; internal set; }
        public TrackEntry Next { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float TrackTime { get; set; }
        public float TimeScale { get; set; }
        internal bool completed;

        /// <summary>
        /// Here this is read-only and always the animation's full duration, whereas Spine's
        /// TrackEntry lets AnimationEnd be set so that a track ends or loops early.
        /// </summary>
        public float AnimationEnd
        {
            get { return Animation.Duration; }
        }

    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        public event TrackEntryDelegate Start, End, Complete;
        public event TrackEntryEventDelegate Event;

        public float TimeScale = 1f;

        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data)
        {
            this.data = data;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry { Animation = data.FindAnimation(animationName), Loop = loop, TimeScale = 1f };
            SetCurrent(trackIndex, entry);
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            TrackEntry current = GetCurrent(trackIndex);
            if (current != null)
            {
                tracks[trackIndex] = null;
                Fire(End, current.End, current);
            }
        }

        public void Update(float delta)
        {
            delta *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry current = tracks[i];
                if (current == null)
                {
                    continue;
                }
                float currentDelta = delta * current.TimeScale;
                if (current.Delay > 0f)
                {
                    current.Delay -= currentDelta;
                    if (current.Delay > 0f)
                    {
                        continue;
                    }
                    currentDelta = -current.Delay;
                    current.Delay = 0f;
                }
                float lastTime = current.TrackTime;
                current.TrackTime += currentDelta;
                // Keyed events and Complete fire inside Update here, and this stub has no apply
                // step. Spine's runtime only advances time in Update and fires these when the
                // state is applied to a skeleton.
                Passed(current, lastTime, current.TrackTime);

                // Listeners may have set another animation on this track meanwhile.
                TrackEntry next = current.Next;
                if (next != null && tracks[i] == current && current.TrackTime >= next.Delay)
                {
                    float carry = current.TrackTime - next.Delay;
                    next.Delay = 0f;
                    SetCurrent(i, next);
                    next.TrackTime = carry;
                    Passed(next, 0f, carry);
                }
            }
        }

        void SetCurrent(int trackIndex, TrackEntry entry)
        {
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            TrackEntry old = tracks[trackIndex];
            tracks[trackIndex] = entry;
            if (old != null)
            {
                Fire(End, old.End, old);
            }
            if (tracks[trackIndex] == entry)
            {
                Fire(Start, entry.Start, entry);
            }
        }

        // Fires the keyed events with a time in [lastTime, time), then Complete if an end was reached.
        void Passed(TrackEntry entry, float lastTime, float time)
        {
            float duration = entry.AnimationEnd;
            bool looping = entry.Loop && duration > 0f;
            int lastCycle = looping ? (int)(lastTime / duration) : 0;
            int cycle = looping ? (int)(time / duration) : 0;
            foreach (Event e in entry.Animation.Events.ToArray())
            {
                for (int k = lastCycle; k <= cycle; k++)
                {
                    float at = k * duration + e.Time;
                    if (at >= lastTime && at < time)
                    {
                        if (entry.Event != null)
                        {
                            entry.Event(entry, e);
                        }
                        if (Event != null)
                        {
                            Event(entry, e);
                        }
                    }
                }
            }
            bool complete;
            if (entry.Loop)
            {
                complete = duration <= 0f || cycle > lastCycle;
            }
            else
            {
                complete = !entry.completed && time >= duration;
                entry.completed |= complete;
            }
            if (complete)
            {
                Fire(Complete, entry.Complete, entry);
            }
        }

        static void Fire(TrackEntryDelegate stateListener, TrackEntryDelegate entryListener, TrackEntry entry)
        {
            if (entryListener != null)
            {
                entryListener(entry);
            }
            if (stateListener != null)
            {
                stateListener(entry);
            }
        }
    }
}
