/*
 * Holds an FMOD event path and a delay, serializable so both can be edited in the Unity inspector.
 */
using UnityEngine;


[System.Serializable]
public class SoundPlay
{
    public float delay;
    [FMODUnity.EventRef]
    public string sound = string.Empty;


    public SoundPlay(float _delay, string _sound)
    {
        delay = _delay;
        sound = _sound;
    }
}
