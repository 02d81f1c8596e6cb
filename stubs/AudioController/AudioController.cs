// Stand-in for the AudioController sound-manager plugin: no sound is made; what was asked to play or stop,
// and at which volume, is kept.
using System.Collections.Generic;

public static class AudioController
{
    public static readonly Dictionary<string, float> Playing = new Dictionary<string, float>();
    public static string CurrentMusic;
    public static float MusicVolume;

    public static void Play(string audioID) { Play(audioID, 1f); }

    public static void Play(string audioID, float volume, float delay = 0f, float startTime = 0f)
    {
        Playing[audioID] = volume;
    }

    public static void Stop(string audioID, float fadeOutLength = 0f)
    {
        Playing.Remove(audioID);
    }

    public static void PlayMusic(string audioID, float volume = 1f, float delay = 0f, float startTime = 0f)
    {
        CurrentMusic = audioID;
        MusicVolume = volume;
    }
}
