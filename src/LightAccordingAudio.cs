/*
 * Makes a Light's range follow the loudness of an AudioSource. Every updateStep seconds it reads
 * 1024 clip samples from the current playback position, averages their absolute values, then
 * scales and clamps the result to minSize..maxSize. A non-sphere takes its source from its parent
 * in Awake, while a sphere receives it through GetSphereAudioSource.
 */
using UnityEngine;

public class LightAccordingAudio : MonoBehaviour
{
    [HideInInspector]
    public AudioSource myAudioSource;

    Light myLight;
    public float updateStep = 0.01f;
    public float minSize = 1;
    public float maxSize = 6;
    int sempleDataLenght = 1024;
    float currentUpdateTime = 0;

    float clipLoudness;
    float[] clipSimpleData;

    float sizeFactor = 150;
    public bool imSphere;

    public void Awake()
    {
        if(!imSphere) myAudioSource = transform.parent.GetComponent<AudioSource>();
        myLight = transform.GetComponent<Light>();
        clipSimpleData = new float[sempleDataLenght];
    }

    void Update()
    {
        currentUpdateTime += Time.deltaTime;
        if(currentUpdateTime >= updateStep)
        {
            currentUpdateTime = 0f;
            myAudioSource.clip.GetData(clipSimpleData, myAudioSource.timeSamples);
            clipLoudness = 0f;
            foreach (float sample in clipSimpleData)
            {
                clipLoudness += Mathf.Abs(sample);
            }
            // E.g. an average of 0.02 times 150 gives 3, which lies within 1–6, so the range is 3;
            // silence gives 0, which clamps to 1.
            clipLoudness /= sempleDataLenght;

            clipLoudness *= sizeFactor;

            clipLoudness = Mathf.Clamp(clipLoudness, minSize, maxSize);

            myLight.range = clipLoudness;
        }
    }

    public void GetSphereAudioSource(AudioSource newAudioSource)
    {
        myAudioSource = newAudioSource;
    }
}
