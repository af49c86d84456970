// Stand-in for Unity's engine (UnityEngine.AudioClip): a stand-in that holds samples in memory; no sound output.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        // Interleaved samples: samples * channels values.
        internal readonly float[] data;
        internal readonly int channelCount;
        internal readonly int sampleRate;

        internal AudioClip(string name, int samples, int channels, int frequency)
        {
            this.name = name;
            data = new float[Math.Max(0, samples) * Math.Max(1, channels)];
            channelCount = Math.Max(1, channels);
            sampleRate = frequency;
        }

        /// <summary>Samples per channel.</summary>
        public int samples
        {
            get { return data.Length / channelCount; }
        }

        public int channels
        {
            get { return channelCount; }
        }

        public int frequency
        {
            get { return sampleRate; }
        }

        /// <summary>Length in seconds.</summary>
        public float length
        {
            get { return sampleRate > 0 ? (float)samples / sampleRate : 0f; }
        }

        /// <summary>
        /// Fills data from sample offsetSamples on; a read past the end wraps around to the start of the clip.
        /// </summary>
        public bool GetData(float[] data, int offsetSamples)
        {
            Microphone.Sync(this);
            if (this.data.Length == 0)
            {
                return false;
            }
            int start = Wrap((long)offsetSamples * channelCount);
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = this.data[(start + i) % this.data.Length];
            }
            return true;
        }

        /// <summary>
        /// Writes data from sample offsetSamples on; a write past the end wraps around to the start of the clip.
        /// </summary>
        public bool SetData(float[] data, int offsetSamples)
        {
            Microphone.Sync(this);
            if (this.data.Length == 0)
            {
                return false;
            }
            int start = Wrap((long)offsetSamples * channelCount);
            for (int i = 0; i < data.Length; i++)
            {
                this.data[(start + i) % this.data.Length] = data[i];
            }
            return true;
        }

        private int Wrap(long index)
        {
            long n = this.data.Length;
            return (int)(((index % n) + n) % n);
        }
    }
}
