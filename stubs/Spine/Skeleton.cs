// Stands in for the Spine runtime's skeleton data (namespace Spine): Skeleton, SkeletonData,
// Animation, Event and EventData. No skeleton files ship: every animation asked for by name exists,
// lasting Animation.DefaultDuration unless set, and its keyed events are the ones a caller adds to
// Animation.Events.
using System.Collections.Generic;

namespace Spine
{
    public class EventData
    {
        public string Name { get; private set; }

        public EventData(string name)
        {
            Name = name;
        }
    }

    public class Event
    {
        public EventData Data { get; private set; }
        public float Time { get; private set; }

        public Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }
    }

    public class Animation
    {
        // Stand-in only: the duration of an animation whose length was not set.
        public static float DefaultDuration = 1f;

        public string Name { get; private set; }
        public float Duration { get; set; }

        // Stand-in only: the events keyed on this animation's timeline (each fires when its Time is passed).
        public readonly List<Event> Events = new List<Event>();

        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }
    }

    public class SkeletonData
    {
        readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

        public Animation FindAnimation(string animationName)
        {
            Animation animation;
            if (!animations.TryGetValue(animationName, out animation))
            {
                animation = new Animation(animationName, Animation.DefaultDuration);
                animations[animationName] = animation;
            }
            return animation;
        }
    }

    public class Skeleton
    {
        public SkeletonData Data { get; private set; }
        public float A = 1f;

        public Skeleton(SkeletonData data)
        {
            Data = data;
        }
    }
}
