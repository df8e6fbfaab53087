using System.Collections.Generic;
using FMOD.Studio;

/// <summary>
/// The game's sound front over FMOD Studio: one background music instance (with its Section and
/// Health parameters), sound effects kept by event name so they can be paused, resumed and stopped,
/// and the list of one-shot instances a state change can cut off.
/// </summary>
public class FMODAudioPlayer
{
    /// <summary>
    /// Started one-shot instances; stopped ones are dropped as new ones start.
    /// </summary>
    public class EventInstanceList : List<EventInstance>
    {
        public void StopAll(STOP_MODE mode)
        {
            for (int i = 0; i < Count; i++)
            {
                this[i].stop(mode);
            }
            Clear();
        }

        public void RemoveStopped()
        {
            RemoveAll(x => !IsPlaying(x));
        }
    }

    private class Effect
    {
        public string name;
        public EventInstance instance;
    }

    public const string PARAM_SECTION = "Section";
    public const string PARAM_HEALTH = "Health";

    private static FMODAudioPlayer _instance;

    private EventInstance mBgMusic = null;
    private string mBgMusicName = string.Empty;
    private float mBgMusicVolume = 1f;

    private List<Effect> mEffects = new List<Effect>();
    private Dictionary<string, EventInstance> mPreloaded = new Dictionary<string, EventInstance>();

    public EventInstanceList OneShotList = new EventInstanceList();

    /// <summary>
    /// The Section parameter of the current background music (the tutorial moves it on).
    /// </summary>
    public ParameterInstance GuideSectionParameter = new ParameterInstance();

    public static FMODAudioPlayer SharedInstance()
    {
        if (_instance == null)
        {
            _instance = new FMODAudioPlayer();
        }
        return _instance;
    }

    #region background music
    /// <summary>
    /// Plays the music in place of the current one. The same music already playing goes on unless
    /// restart is asked; section is the start value of its Section parameter.
    /// </summary>
    public void PlayBackgroundMusic(string name, bool restart = false, float section = 0)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        if (!restart && name == mBgMusicName && IsPlaying(mBgMusic))
        {
            return;
        }

        StopBackgroundMusic();

        mBgMusic = FMODUnity.RuntimeManager.CreateInstance(name);
        mBgMusicName = name;
        mBgMusic.setVolume(mBgMusicVolume);
        mBgMusic.getParameter(PARAM_SECTION, out GuideSectionParameter);
        GuideSectionParameter.setValue(section);
        mBgMusic.start();
    }

    public void StopBackgroundMusic()
    {
        if (mBgMusic != null)
        {
            mBgMusic.stop(STOP_MODE.IMMEDIATE);
            mBgMusic.release();
            mBgMusic = null;
        }
        mBgMusicName = string.Empty;
    }

    public void PauseBackgroundMusic()
    {
        if (mBgMusic != null)
        {
            mBgMusic.setPaused(true);
        }
    }

    public void ResumeBackgroundMusic()
    {
        if (mBgMusic != null)
        {
            mBgMusic.setPaused(false);
        }
    }

    public void ResumeBgMusicVolume()
    {
        if (mBgMusic != null)
        {
            mBgMusic.setVolume(mBgMusicVolume);
        }
    }

    /// <summary>
    /// Hands the hero's remaining hp to the music's Health parameter.
    /// </summary>
    public void SetParamBgMusicHealth(int hp)
    {
        if (mBgMusic != null)
        {
            mBgMusic.setParameterValue(PARAM_HEALTH, hp);
        }
    }
    #endregion

    #region sound effects
    /// <summary>
    /// Starts an effect (a preloaded instance when there is one). A looped effect plays until it is
    /// stopped by name; any other one is a one-shot. The event itself is mixed at the listener.
    /// </summary>
    public void PlaySoundEffect(string name, bool is3DAudio = false, bool isCameraFollow = false, bool isLoop = false, float maxDistance = 120f)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        RemoveStopped();

        EventInstance instance;
        if (mPreloaded.TryGetValue(name, out instance))
        {
            mPreloaded.Remove(name);
        }
        else
        {
            instance = FMODUnity.RuntimeManager.CreateInstance(name);
        }
        instance.start();

        Effect effect = new Effect();
        effect.name = name;
        effect.instance = instance;
        mEffects.Add(effect);

        if (!isLoop)
        {
            // Freed by FMOD once it has played out.
            instance.release();
            OneShotList.Add(instance);
        }
    }

    public void PlayOneShot(string name)
    {
        PlaySoundEffect(name);
    }

    /// <summary>
    /// Creates the effect's instance ahead, so the next PlaySoundEffect of it starts at once.
    /// </summary>
    public void PreLoadSoundEffect(string name)
    {
        if (string.IsNullOrEmpty(name) || mPreloaded.ContainsKey(name))
        {
            return;
        }
        mPreloaded.Add(name, FMODUnity.RuntimeManager.CreateInstance(name));
    }

    /// <summary>
    /// Stops the effects of that name; an empty name stops every effect.
    /// </summary>
    public void StopAudioEffect(string name)
    {
        for (int i = mEffects.Count - 1; i >= 0; i--)
        {
            Effect effect = mEffects[i];
            if (string.IsNullOrEmpty(name) || effect.name == name)
            {
                effect.instance.stop(STOP_MODE.ALLOWFADEOUT);
                effect.instance.release();
                OneShotList.Remove(effect.instance);
                mEffects.RemoveAt(i);
            }
        }
    }

    public void PauseAudioEffect(string name)
    {
        SetEffectsPaused(name, true);
    }

    public void ResumeAudioEffect(string name)
    {
        SetEffectsPaused(name, false);
    }

    public void PauseAllAudioEffect()
    {
        SetEffectsPaused(null, true);
    }

    public void ResumeAllAudioEffect()
    {
        SetEffectsPaused(null, false);
    }

    /// <summary>
    /// True when no effect of that name is playing any more.
    /// </summary>
    public bool AudioFinish(string name)
    {
        for (int i = 0; i < mEffects.Count; i++)
        {
            if (mEffects[i].name == name && IsPlaying(mEffects[i].instance))
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    private void SetEffectsPaused(string name, bool paused)
    {
        for (int i = 0; i < mEffects.Count; i++)
        {
            if (name == null || mEffects[i].name == name)
            {
                mEffects[i].instance.setPaused(paused);
            }
        }
    }

    private void RemoveStopped()
    {
        mEffects.RemoveAll(x => !IsPlaying(x.instance));
        OneShotList.RemoveStopped();
    }

    private static bool IsPlaying(EventInstance instance)
    {
        if (instance == null || !instance.isValid())
        {
            return false;
        }
        PLAYBACK_STATE state;
        instance.getPlaybackState(out state);
        return state != PLAYBACK_STATE.STOPPED;
    }
}
