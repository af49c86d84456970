// Stand-in for Unity's engine: the host's part for media (microphone, audio clips, GUI input, ads). A stand-in;
// EngineHost.cs holds the rest. Reset restores these settings to their defaults.
using System.Collections.Generic;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        /// <summary>What Microphone.devices reports (default: one device, "Microphone").</summary>
        public static string[] MicrophoneDevices
        {
            get { return Microphone.hostDevices; }
            set { Microphone.hostDevices = value; }
        }

        /// <summary>Queues samples; they are written into the recording clip as Microphone.GetPosition advances.</summary>
        public static void AddMicrophoneSamples(float[] samples)
        {
            foreach (float sample in samples)
            {
                Microphone.queuedSamples.Enqueue(sample);
            }
        }

        /// <summary>A silent mono clip of the given length.</summary>
        public static AudioClip CreateAudioClip(string name, float seconds, int frequency = 44100)
        {
            return new AudioClip(name, (int)System.Math.Round(seconds * frequency), 1, frequency);
        }

        /// <summary>In the next OnGUI pass, the GUI.Button whose rect holds the point returns true.</summary>
        public static void GuiClick(Vector2 point)
        {
            GUI.HostClick(point);
        }

        /// <summary>In the next OnGUI pass, a GUI or GUILayout Button with this text returns true.</summary>
        public static void GuiPress(string text)
        {
            GUI.HostPress(text);
        }

        /// <summary>In the next OnGUI pass, the GUI.TextField whose rect holds the point returns text.</summary>
        public static void GuiType(Vector2 point, string text)
        {
            GUI.HostType(point, text);
        }

        /// <summary>The label texts drawn in the last OnGUI pass, in order.</summary>
        public static IReadOnlyList<string> GuiLabels
        {
            get { return GUI.LastLabels; }
        }

        /// <summary>Whether the ad service is initialised and ready (default true).</summary>
        public static bool AdsReady
        {
            get { return Advertisement.hostReady; }
            set { Advertisement.hostReady = value; }
        }
    }
}
