// Stands in for the FMOD low-level API (namespace FMOD): the System object and its RESULT codes.
// mixerSuspend holds every event's playing time until mixerResume.
namespace FMOD
{
    public enum RESULT
    {
        OK
    }

    public class System
    {
        // Stand-in only: true between mixerSuspend and mixerResume.
        public bool Suspended { get; private set; }

        public RESULT mixerSuspend()
        {
            SetSuspended(true);
            return RESULT.OK;
        }

        public RESULT mixerResume()
        {
            SetSuspended(false);
            return RESULT.OK;
        }

        void SetSuspended(bool value)
        {
            // Bring every instance's time up to now before the clock stops or starts again.
            foreach (Studio.EventInstance instance in FMODUnity.RuntimeManager.Instances.ToArray())
            {
                instance.Advance();
            }
            Suspended = value;
        }
    }
}
