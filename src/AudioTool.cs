using UnityEngine;

/// <summary>
/// Background music and interface sounds. The clips come through ResManager from
/// Config.GetMusicPath / Config.GetSoundPath; the volumes are kept in PlayerPrefs by
/// SaveVolumeSetting and read back by Init.
/// </summary>
public class AudioTool
{
    const string MusicVolumeKey = "MusicVolume";
    const string SoundVolumeKey = "SoundVolume";

    private static AudioSource musicSource;
    private static AudioSource soundSource;
    private static float _musicVolume = 1;
    private static float _soundVolume = 1;
    private static string currMusic;

    public static void Init(AudioSource music, AudioSource sound)
    {
        musicSource = music;
        soundSource = sound;
        _musicVolume = PlayerPrefs.GetFloat(MusicVolumeKey, 1);
        _soundVolume = PlayerPrefs.GetFloat(SoundVolumeKey, 1);
        if (musicSource != null)
        {
            musicSource.loop = true;
            musicSource.volume = _musicVolume;
        }
        if (soundSource != null) soundSource.volume = _soundVolume;
    }

    /// <summary>
    /// 0 to 1; setting it changes the music playing now.
    /// </summary>
    public static float musicVolume
    {
        get { return _musicVolume; }
        set
        {
            _musicVolume = Mathf.Clamp01(value);
            if (musicSource != null) musicSource.volume = _musicVolume;
        }
    }

    public static float soundVolume
    {
        get { return _soundVolume; }
        set
        {
            _soundVolume = Mathf.Clamp01(value);
            if (soundSource != null) soundSource.volume = _soundVolume;
        }
    }

    public static void SaveVolumeSetting()
    {
        PlayerPrefs.SetFloat(MusicVolumeKey, _musicVolume);
        PlayerPrefs.SetFloat(SoundVolumeKey, _soundVolume);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Loops the named music; asking for the one already playing changes nothing.
    /// </summary>
    public static void PlayMusic(string name)
    {
        if (musicSource == null || (name == currMusic && musicSource.isPlaying)) return;
        currMusic = name;
        ResManager.Instance.GetRes(Config.GetMusicPath(name), delegate(LoadHelper helper)
        {
            // A later request wins over one that finished loading after it.
            if (helper.loadError || currMusic != name) return;
            musicSource.clip = helper.www.audioClip;
            musicSource.volume = _musicVolume;
            musicSource.Play();
        });
    }

    public static void PlaySound(string name)
    {
        if (soundSource == null || _soundVolume <= 0) return;
        ResManager.Instance.GetRes(Config.GetSoundPath(name), delegate(LoadHelper helper)
        {
            if (helper.loadError) return;
            soundSource.PlayOneShot(helper.www.audioClip, _soundVolume);
        });
    }
}
