/*
 * Plays and mutes the attached audio sources. isActive records the sound setting, and background
 * music plays only while it is true. Clips are loaded from Resources under "sounds/" and played on
 * the given source.
 */
using UnityEngine;

public class SoundController :MonoBehaviour
{
    public AudioSource[] audioSources;

    bool isActive;
    // Start is called before the first frame update
    void Start()
    {
        isActive = true;         
    }

    public bool IsActive
    {
        get { return isActive; }
        set { isActive = value; }
    }

    public void turnOnSound()
    {
        isActive = true;
        foreach (AudioSource audioSource in audioSources)
        {
            audioSource.mute = false;
        }
    }

    /// <summary>
    /// Playing sources are stopped as well as muted. turnOnSound only unmutes them and does not
    /// restart them.
    /// </summary>
    public void turnOffSound()
    {
        isActive = false;
        foreach (AudioSource audioSource in audioSources)
        {
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
            audioSource.mute = true;
        }
    }

    public void playBackgroundMusic(int pTrack)
    {
        if (isActive)
        {
            string path = "backgroundMusic/";
            // Track 0 loads "sounds/backgroundMusic/TowerHBGmusic"; any other number leaves only
            // the folder prefix, which is what playTrack then loads. Either way it plays on source
            // 0.
            switch (pTrack)
            {
                case 0:
                    path = path + "TowerHBGmusic";
                    break;
                default:
                    break;

            }
            playTrack(0, path);
        }
    }

    public void playTrack(int pAudioSource, string pName)
    {
        // The `as` cast gives null when the loaded asset is missing or is not an AudioClip.
        audioSources[pAudioSource].clip = Resources.Load("sounds/" + pName, typeof(AudioClip)) as AudioClip;
        audioSources[pAudioSource].Play();
    }
}
