// Stand-in for Unity's engine (UnityEngine.Microphone): a stand-in; devices and samples come from the host
// (EngineHost.MicrophoneDevices, EngineHost.AddMicrophoneSamples). No sound is recorded.
// The write position advances with Time.time at the recording frequency; queued host samples (silence when
// none are queued) are written into the clip as it passes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Microphone
    {
        private sealed class Recording
        {
            public AudioClip clip;
            public bool loop;
            public int frequency;
            public double startTime;
            public long written;
            public bool ended;
        }

        internal static string[] hostDevices = { "Microphone" };
        internal static readonly Queue<float> queuedSamples = new Queue<float>();
        private static readonly Dictionary<string, Recording> recordings = new Dictionary<string, Recording>();

        static Microphone()
        {
            EngineHost.AddFrameHook(SyncAll);
            EngineHost.AddResetHook(delegate
            {
                hostDevices = new string[] { "Microphone" };
                queuedSamples.Clear();
                recordings.Clear();
            });
        }

        public static string[] devices
        {
            get { return (string[])hostDevices.Clone(); }
        }

        /// <summary>Starts recording into a new mono clip of lengthSec seconds; null when there is no such device.</summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            string device = Resolve(deviceName);
            if (device == null || lengthSec <= 0 || frequency <= 0)
            {
                return null;
            }
            End(device);
            Recording recording = new Recording();
            recording.clip = new AudioClip("Microphone", lengthSec * frequency, 1, frequency);
            recording.loop = loop;
            recording.frequency = frequency;
            recording.startTime = Time.time;
            recordings[device] = recording;
            return recording.clip;
        }

        public static void End(string deviceName)
        {
            string device = Resolve(deviceName);
            Recording recording;
            if (device != null && recordings.TryGetValue(device, out recording))
            {
                Sync(recording);
                recordings.Remove(device);
            }
        }

        public static bool IsRecording(string deviceName)
        {
            Recording recording = Find(deviceName);
            if (recording == null)
            {
                return false;
            }
            Sync(recording);
            return !recording.ended;
        }

        /// <summary>
        /// Samples written so far: wraps round the clip when looping; stays at the clip's end once a recording
        /// that does not loop is full; 0 when the device is not recording.
        /// </summary>
        public static int GetPosition(string deviceName)
        {
            Recording recording = Find(deviceName);
            if (recording == null)
            {
                return 0;
            }
            Sync(recording);
            int samples = recording.clip.samples;
            return recording.loop ? (int)(recording.written % samples) : (int)recording.written;
        }

        /// <summary>Reports 0 and 0: any frequency is supported.</summary>
        public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq)
        {
            minFreq = 0;
            maxFreq = 0;
        }

        /// <summary>Brings a clip that is being recorded up to date (called before its samples are read or written).</summary>
        internal static void Sync(AudioClip clip)
        {
            foreach (Recording recording in recordings.Values)
            {
                if (ReferenceEquals(recording.clip, clip))
                {
                    Sync(recording);
                }
            }
        }

        private static void SyncAll()
        {
            foreach (Recording recording in recordings.Values)
            {
                Sync(recording);
            }
        }

        private static void Sync(Recording recording)
        {
            float[] data = recording.clip.data;
            long samples = data.Length;
            // Rounded to the nearest sample, so float error in Time.time does not lose a sample at exact times.
            long target = (long)Math.Floor(((double)Time.time - recording.startTime) * recording.frequency + 0.5);
            if (!recording.loop && target >= samples)
            {
                target = samples;
                recording.ended = true;
            }
            while (recording.written < target)
            {
                data[recording.written % samples] = queuedSamples.Count > 0 ? queuedSamples.Dequeue() : 0f;
                recording.written++;
            }
        }

        private static Recording Find(string deviceName)
        {
            string device = Resolve(deviceName);
            Recording recording;
            if (device != null && recordings.TryGetValue(device, out recording))
            {
                return recording;
            }
            return null;
        }

        // A null or empty name means the first device.
        private static string Resolve(string deviceName)
        {
            if (string.IsNullOrEmpty(deviceName))
            {
                return hostDevices.Length > 0 ? hostDevices[0] : null;
            }
            return Array.IndexOf(hostDevices, deviceName) >= 0 ? deviceName : null;
        }
    }
}
