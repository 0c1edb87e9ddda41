/*
 * Plays the AudioSource on this object half a second after Start and shows timed subtitles against
 * its playback time. Lines come from a semicolon-separated CSV in StreamingAssets/CSVs/Entrevistas
 * with start, end, Spanish, dvo and English columns, loaded into three parallel lists that share
 * one index. Each frame, Update moves the index past lines whose end the audio has passed. Only
 * while playerInZone and subtitles are on does it send the Spanish and English texts to
 * CanvasMenuController. Pausing freezes only the subtitle index, and a jump back in audio time, as
 * when the clip loops, restarts from the first line.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using TMPro;

public class SubtitlesPlayer : MonoBehaviour
{
    /// <summary>
    /// File name without extension.
    /// </summary>
    public string csvFileName = "Entrevista01";



    [Serializable]
    public class SubtitleLine
    {
        /// <summary>
        /// Seconds from the start of the clip; both bounds count as inside the line.
        /// </summary>
        public float startTime;
        public float endTime;
        public string text;

        public SubtitleLine(float start, float end, string t)
        {
            startTime = start;
            endTime = end;
            text = t;
        }
    }

    [HideInInspector] public bool playerInZone;
    /// <summary>
    /// Shared index into all three lists, which LoadCSV always fills together.
    /// </summary>
    [HideInInspector] public int currentIndex = 0;
    public List<SubtitleLine> subtitlesEs = new List<SubtitleLine>();
    public List<SubtitleLine> subtitlesEsDvo = new List<SubtitleLine>();
    public List<SubtitleLine> subtitlesEn = new List<SubtitleLine>();
    private AudioSource audioSource;
    /// <summary>
    /// Audio time on the last processed frame; a smaller time later means playback went back or
    /// wrapped.
    /// </summary>
    private float previousAudioTime = 0f;
    /// <summary>
    /// isPaused freezes the index while the audio may keep playing; isPlaying turns false once
    /// every line has passed.
    /// </summary>
    private bool isPaused = false;
    private bool isPlaying = false;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();

        // Invoke finds StartDelay by its name as a string.
        Invoke("StartDelay", 0.5f);
    }

    void StartDelay()
	{
        Play();
    }

    // Método público para reproducir el audio
    public void Play()
    {
        // Without an AudioSource nothing happens, not even loading. The lists are cleared first,
        // so each call rereads the file instead of appending duplicates.
        if (audioSource != null)
        {
            subtitlesEs.Clear();
            subtitlesEsDvo.Clear();
            subtitlesEn.Clear();
            LoadCSV();
            currentIndex = 0;
            isPaused = false;
            isPlaying = true;
            audioSource.Play();
        }
    }

    // Método para pausar SOLO los subtítulos
    public void PauseSubtitles()
    {
        isPaused = true;
    }

    // Método para reanudar los subtítulos si estaban pausados
    public void ResumeSubtitles()
    {
        isPaused = false;
    }

    // Método para detener completamente la reproducción
    public void StopSubtitles()
    {
        isPaused = false;
        isPlaying = false;
        currentIndex = 0;
        audioSource.Stop();
        CanvasMenuController.instance.SetSubtitulosEspaniolText("");
        CanvasMenuController.instance.SetSubtitulosEnglishText("");
    }

    // Método para reiniciar los subtítulos (no el audio)
    private void RestartSubtitles()
    {
        // Leaves the audio untouched.
        currentIndex = 0;
        isPlaying = true;
        CanvasMenuController.instance.SetSubtitulosEspaniolText("");
        CanvasMenuController.instance.SetSubtitulosEnglishText("");
    }

    void Update()
    {
        // With subtitles off, both texts are cleared every frame.
        if (!LanguageSelectionChecker.instance.subtitles)
        {
            CanvasMenuController.instance.SetSubtitulosEspaniolText("");
            CanvasMenuController.instance.SetSubtitulosEnglishText("");
        }

        // Also returns while the audio or the subtitles are paused or stopped, so the index holds
        // its place.
        if (audioSource == null || !audioSource.isPlaying || isPaused || !LanguageSelectionChecker.instance.subtitles)
            return;

        float currentTime = audioSource.time;

        // Reiniciar subtítulos si el audio se ha reiniciado
        if (currentTime < previousAudioTime)
        {
            RestartSubtitles();
        }
        previousAudioTime = currentTime;

        if (!isPlaying || currentIndex >= subtitlesEs.Count)
            return;

        SubtitleLine currentSubtitleEs = subtitlesEs[currentIndex];
        // The English list has the same count, since LoadCSV adds to every list once per row.
        SubtitleLine currentSubtitleEn = subtitlesEn[currentIndex];

        if (currentTime >= currentSubtitleEs.startTime && currentTime <= currentSubtitleEs.endTime)
        {
            // Outside the zone the index still advances, so re-entering picks up at the line now
            // playing.
            if (playerInZone)
            {            
                //aca recibe el texto pero no lo muestra hasta que el testimonio no sea interactuado
                CanvasMenuController.instance.SetSubtitulosEspaniolText(currentSubtitleEs.text);
                CanvasMenuController.instance.SetSubtitulosEnglishText(currentSubtitleEn.text);
            }                        
        }
        else if (currentTime > currentSubtitleEs.endTime)
        {
            currentIndex++;
            if (currentIndex >= subtitlesEs.Count)
            {
                isPlaying = false;
                CanvasMenuController.instance.SetSubtitulosEspaniolText("");
                CanvasMenuController.instance.SetSubtitulosEnglishText("");
            }                
        }
    }

    void LoadCSV()
    {
        //-- ruta a StreamingAssets
        string filePath = Path.Combine(Application.streamingAssetsPath, "CSVs/Entrevistas/" + csvFileName + ".csv");

        if (!File.Exists(filePath))
        {
            Debug.LogError("No se encontró el archivo CSV en StreamingAssets: " + filePath);
            return;
        }

        string[] allLines = File.ReadAllLines(filePath);
        // The first non-blank line is taken as the header, even after leading blank lines.
        bool isFirstLine = true;

        foreach (string line in allLines)
        {
            if (string.IsNullOrWhiteSpace(line)) continue;

            if (isFirstLine)
            {
                isFirstLine = false;
                continue; // Ignorar cabecera
            }

            string[] parts = line.Split(';');
            // Extra columns are ignored; a semicolon inside a text splits it into further columns.
            if (parts.Length < 5) // start;end;es;dvo;en
            {
                Debug.LogWarning("Línea con datos incompletos: " + line);
                continue;
            }

            float start = TimeToSeconds(parts[0].Trim());
            float end = TimeToSeconds(parts[1].Trim());
            string textEs = parts[2].Trim().Replace("\\n", "\n");
            string textDvo = parts[3].Trim().Replace("\\n", "\n");
            string textEn = parts[4].Trim().Replace("\\n", "\n");

            subtitlesEs.Add(new SubtitleLine(start, end, textEs));
            subtitlesEsDvo.Add(new SubtitleLine(start, end, textDvo));
            subtitlesEn.Add(new SubtitleLine(start, end, textEn));
        }
    }

    /// <summary>
    /// Commas become dots first. Example: "00:01:02,500" gives 62.5, while "01:05" matches only the
    /// short form and gives 65.
    /// </summary>
    float TimeToSeconds(string timeString)
    {
        timeString = timeString.Replace(',', '.');
        TimeSpan t;

        if (TimeSpan.TryParseExact(timeString, @"hh\:mm\:ss\.fff", System.Globalization.CultureInfo.InvariantCulture, out t))
        {
            return (float)t.TotalSeconds;
        }

        if (TimeSpan.TryParseExact(timeString, @"mm\:ss", System.Globalization.CultureInfo.InvariantCulture, out t))
        {
            return (float)t.TotalSeconds;
        }

        Debug.LogWarning("Formato de tiempo inválido: " + timeString);
        // Any other format is logged and returns 0, so that bound falls at the clip start.
        return 0f;
    }
}
