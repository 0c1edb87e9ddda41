// Stand-in of the Unity engine, written from what the game's scripts call: audio clips and
// sources, lights and animators, each keeping the state that the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        float[] data;

        public int samples => data.Length;
        public int frequency { get; private set; }
        public float length => samples / (float)frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, data = new float[lengthSamples], frequency = frequency };

        public bool SetData(float[] data, int offsetSamples)
        {
            Array.Copy(data, 0, this.data, offsetSamples, Math.Min(data.Length, samples - offsetSamples));
            return true;
        }

        // Copies from the offset; past the end of the clip it gives silence.
        public bool GetData(float[] data, int offsetSamples)
        {
            for (int i = 0; i < data.Length; i++) data[i] = offsetSamples + i < samples ? this.data[offsetSamples + i] : 0;
            return true;
        }
    }

    // Play starts or resumes, Pause holds, Stop rewinds. Time runs unscaled while playing.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public float time;
        bool paused;

        public bool isPlaying { get; private set; }
        public int timeSamples => clip ? (int)(time * clip.frequency) : 0;

        public void Play()
        {
            if (!paused) time = 0;
            paused = false;
            isPlaying = true;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            paused = true;
            isPlaying = false;
        }

        public void Stop()
        {
            paused = isPlaying = false;
            time = 0;
        }

        internal void Advance(float deltaTime)
        {
            if (!isPlaying || !clip) return;
            time += deltaTime;
            if (time < clip.length) return;
            if (loop) time %= clip.length;
            else Stop();
        }
    }

    public class Light : Behaviour
    {
        public float range = 10;
    }

    // Keeps its bool parameters and the state last played.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public string playedState { get; private set; }
        public float playedTime { get; private set; }

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        public void Play(string stateName, int layer, float normalizedTime)
        {
            playedState = stateName;
            playedTime = normalizedTime;
        }
    }
}
