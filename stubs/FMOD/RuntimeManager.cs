// Stands in for the FMOD Studio Unity integration (namespace FMODUnity): RuntimeManager, the entry to the
// sound device, and the [EventRef] attribute. No sound is made; instances keep the state asked of them.
using System;
using System.Collections.Generic;
using FMOD.Studio;

namespace FMODUnity
{
    public static class RuntimeManager
    {
        // Stand-in only: how long an event plays in seconds (no sound banks ship). EventLengths holds
        // lengths per event path, DefaultEventLength the rest; float.PositiveInfinity never ends.
        public static float DefaultEventLength = 1f;
        public static readonly Dictionary<string, float> EventLengths = new Dictionary<string, float>();

        // Stand-in only: the instances started and not yet released-and-stopped, for tests to read.
        public static readonly List<EventInstance> Instances = new List<EventInstance>();

        public static readonly FMOD.System LowlevelSystem = new FMOD.System();

        public static EventInstance CreateInstance(string path)
        {
            float length;
            if (!EventLengths.TryGetValue(path, out length))
            {
                length = DefaultEventLength;
            }
            return new EventInstance(path, length);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class EventRefAttribute : Attribute
    {
    }
}
