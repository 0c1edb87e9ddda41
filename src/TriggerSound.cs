/*
 * Marks the testimony zone on this object. When a Player-tagged collider enters, every AudioSource
 * on an EnvironmentSound-tagged object fades down, the SubtitlesPlayer on this object is flagged
 * as in zone, and the canvas subtitle animation is told; leaving reverses all three. The
 * SubtitlesPlayer is taken from this same object in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TriggerSound : MonoBehaviour
{
    const string playerTag = "Player";
    const string environmentSound = "EnvironmentSound";
    private bool coRoutineIsRunning;
    private SubtitlesPlayer mySubtitlesPlayer;

    private void Start()
    {
        mySubtitlesPlayer = GetComponent<SubtitlesPlayer>();
    }

    void toogleSound(AudioSource audio, bool play)
    {
        if (play)
        {
            // Both fades take 0.7 s per full unit of volume.
            StartCoroutine(FadeIn(audio, .7f));
            return;
        }

        StartCoroutine(FadeOut(audio, .7f));
    }

    void toogleSoundForAllObjectsWithTag(string tag, bool play) {
        GameObject[] gameobjects = GameObject.FindGameObjectsWithTag(tag);
        // A fade still running from the last enter or exit would fight the new one.
        StopAllCoroutines();
        foreach (GameObject gameobject in gameobjects) {
            // Each tagged object needs an AudioSource; a missing one reaches the fade as null and
            // it throws.
            AudioSource source = gameobject.GetComponent<AudioSource>();
            toogleSound(source, play);
        }
    }

    void OnTriggerEnter(Collider collision)
	{
		if(collision.tag != playerTag) { return; }

        toogleSoundForAllObjectsWithTag(environmentSound, false);
        mySubtitlesPlayer.playerInZone = true;
        // Passes the new flag value: true here, false on exit.
        CanvasMenuController.instance.SetSubtitulosAnim(mySubtitlesPlayer.playerInZone);
    }

    void OnTriggerExit(Collider collision)
    {
        if (collision.tag != playerTag) { return; }

        toogleSoundForAllObjectsWithTag(environmentSound, true);
        mySubtitlesPlayer.playerInZone = false;
        CanvasMenuController.instance.SetSubtitulosAnim(mySubtitlesPlayer.playerInZone);
    }

    public IEnumerator FadeOut(AudioSource audioSource, float FadeTime)
    {
        // Example: from 1.0 with FadeTime 0.7, the volume drops about 1.43 per second and stops
        // near 0.35 after about 0.46 s; a source already at or below 0.35 is left unchanged.
        float startVolume = audioSource.volume;

        while (audioSource.volume > .35)
        {
            audioSource.volume -= startVolume * Time.deltaTime / FadeTime;

            yield return null;
        }
    }

    public IEnumerator FadeIn(AudioSource audioSource, float FadeTime)
    {
        // Starts from silence rather than from the 0.35 that FadeOut left, then rises to about 1
        // in 0.7 s.
        audioSource.volume = 0;

        while (audioSource.volume < 1)
        {
            audioSource.volume += Time.deltaTime / FadeTime;

            yield return null;
        }
    }
}
