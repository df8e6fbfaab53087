// Stands in for the FMOD Studio API (namespace FMOD.Studio): an event instance and its parameters.
// The instance keeps its playing/paused state, volume and parameter values; its playing time runs on
// the game's unscaled clock (Time.unscaledTime) and it stops by itself after its length.
using System.Collections.Generic;
using UnityEngine;

namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    public enum PLAYBACK_STATE
    {
        PLAYING,
        STOPPED
    }

    public class ParameterInstance
    {
        float value;

        public RESULT setValue(float value)
        {
            this.value = value;
            return RESULT.OK;
        }
    }

    public class EventInstance
    {
        // Stand-in only: the event path it was created for.
        public readonly string Path;

        readonly float length;
        float position, stamp, volume = 1f;
        bool playing, paused, released;
        readonly Dictionary<string, ParameterInstance> parameters = new Dictionary<string, ParameterInstance>();

        internal EventInstance(string path, float length)
        {
            Path = path;
            this.length = length;
        }

        // Moves the playing time on to now; a released instance that has stopped leaves the list.
        internal void Advance()
        {
            float now = Time.unscaledTime;
            if (playing && !paused && !FMODUnity.RuntimeManager.LowlevelSystem.Suspended)
            {
                position += Mathf.Max(0f, now - stamp);
                if (position >= length)
                {
                    playing = false;
                }
            }
            stamp = now;
            if (released && !playing)
            {
                FMODUnity.RuntimeManager.Instances.Remove(this);
            }
        }

        public RESULT start()
        {
            // Starting a playing instance restarts it from the beginning.
            Advance();
            position = 0f;
            playing = true;
            if (!FMODUnity.RuntimeManager.Instances.Contains(this))
            {
                FMODUnity.RuntimeManager.Instances.Add(this);
            }
            return RESULT.OK;
        }

        public RESULT stop(STOP_MODE mode)
        {
            Advance();
            playing = false;
            Advance();
            return RESULT.OK;
        }

        public RESULT release()
        {
            released = true;
            Advance();
            return RESULT.OK;
        }

        public bool isValid()
        {
            Advance();
            return !released || playing;
        }

        public RESULT getPlaybackState(out PLAYBACK_STATE state)
        {
            Advance();
            state = playing ? PLAYBACK_STATE.PLAYING : PLAYBACK_STATE.STOPPED;
            return RESULT.OK;
        }

        public RESULT setPaused(bool paused)
        {
            Advance();
            this.paused = paused;
            return RESULT.OK;
        }

        public RESULT getPaused(out bool paused)
        {
            paused = this.paused;
            return RESULT.OK;
        }

        public RESULT setVolume(float volume)
        {
            this.volume = volume;
            return RESULT.OK;
        }

        public RESULT getParameter(string name, out ParameterInstance instance)
        {
            if (!parameters.TryGetValue(name, out instance))
            {
                instance = new ParameterInstance();
                parameters[name] = instance;
            }
            return RESULT.OK;
        }

        public RESULT setParameterValue(string name, float value)
        {
            ParameterInstance parameter;
            getParameter(name, out parameter);
            return parameter.setValue(value);
        }
    }
}
