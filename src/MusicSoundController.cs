/*
 * Holds inspector lists of music and sound AudioSources plus a shared button click sound, all
 * reachable through the static instance set in Awake. Callers play or pause one source by its list
 * index, or every source of a list in order.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicSoundController : MonoBehaviour
{
    public static MusicSoundController instance;
    public List<AudioSource> allMusic;
    public List<AudioSource> allSounds;
    [Header("Btn Sound")]
    public AudioSource btnSound;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// id is a list index; a value outside 0..Count-1 throws ArgumentOutOfRangeException.
    /// </summary>
    public void PlayMusicID(int id)
    {
        allMusic[id].Play();
    }

    public void PlayAllMusic()
    {
        for(int i = 0; i < allMusic.Count; i++)
        {
            allMusic[i].Play();
        }
    }

    public void PauseAllMusic()
    {
        for (int i = 0; i < allMusic.Count; i++)
        {
            allMusic[i].Pause();
        }
    }

    public void PauseMusicID(int id)
    {
        allMusic[id].Pause();
    }

    public void PlaySoundsID(int id)
    {
        allSounds[id].Play();
    }

    public void PlayAllSounds()
    {
        for (int i = 0; i < allSounds.Count; i++)
        {
            allSounds[i].Play();
        }
    }

    public void PauseAllSounds()
    {
        for (int i = 0; i < allSounds.Count; i++)
        {
            allSounds[i].Pause();
        }
    }

}
