/*
 * Plays or pauses every testimony AudioSource in allTestimonios together through the static
 * instance. For each one whose object also carries a SubtitlesPlayer, it resumes or pauses that
 * subtitle tracking to match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TestimoniosController : MonoBehaviour
{
    public static TestimoniosController instance;   

    [Header("Values")]
    public int distanceForEsfera;

    public List<AudioSource> allTestimonios;

    private void Awake()
	{
        instance = this;
	}

	public void PlayAllTestimonios()
    {
        for (int i = 0; i < allTestimonios.Count; i++)
        {
            allTestimonios[i].Play();
        }
        // Subtitles resume only after every source is playing again, and SubtitlesPlayer's Update
        // also waits for its own audio to be playing.
        for (int i = 0; i < allTestimonios.Count; i++)
		{
            if(allTestimonios[i].gameObject.GetComponent<SubtitlesPlayer>())
			{
                allTestimonios[i].gameObject.GetComponent<SubtitlesPlayer>().ResumeSubtitles();
            }
		}       
    }

    public void PauseAllTestimonios()
    {
        for (int i = 0; i < allTestimonios.Count; i++)
        {
            allTestimonios[i].Pause();
        }
        for (int i = 0; i < allTestimonios.Count; i++)
        {
            if (allTestimonios[i].gameObject.GetComponent<SubtitlesPlayer>())
            {
                // This only sets the flag; the paused audio alone already stops SubtitlesPlayer
                // from advancing.
                allTestimonios[i].gameObject.GetComponent<SubtitlesPlayer>().PauseSubtitles();
            }
        }
    }


}
