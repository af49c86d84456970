// Stand-in for Koreographer's choreography asset (SonicBloom.Koreo.Koreography): a working replacement.
// A Koreography follows the AudioSource that plays its SourceClip and holds tracks of events (an event ID and events at
// sample positions). It remembers the sample position up to which it has fired events; ResetTimings rewinds that to 0.
using System.Collections.Generic;
using UnityEngine;

namespace SonicBloom.Koreo
{
    public class Koreography : ScriptableObject
    {
        private readonly Dictionary<string, List<KoreographyEvent>> tracks = new Dictionary<string, List<KoreographyEvent>>();
        private int firedTo;

        /// <summary>Host: the clip whose playback drives this Koreography.</summary>
        public AudioClip SourceClip { get; set; }

        /// <summary>Host: adds events to the track with this event ID (the ID RegisterForEvents uses).</summary>
        public void AddTrack(string eventID, params KoreographyEvent[] events)
        {
            List<KoreographyEvent> track;
            if (!tracks.TryGetValue(eventID, out track))
            {
                track = new List<KoreographyEvent>();
                tracks.Add(eventID, track);
            }
            track.AddRange(events);
            track.Sort((a, b) => a.StartSample.CompareTo(b.StartSample));
        }

        public void ResetTimings()
        {
            firedTo = 0;
        }

        // Fires, through koreographer, the events from the last position up to (not including) the source's position.
        internal void Advance(Koreographer koreographer)
        {
            AudioSource source = FindSource();
            if (source == null)
            {
                return;
            }
            bool playing = source.isPlaying;
            int position = (int)(source.time * SourceClip.frequency);
            if (position < firedTo)
            {
                if (playing && source.loop)
                {
                    Fire(koreographer, firedTo, int.MaxValue);
                }
                firedTo = 0;
            }
            Fire(koreographer, firedTo, position);
            firedTo = position;
        }

        private void Fire(Koreographer koreographer, int from, int to)
        {
            foreach (KeyValuePair<string, List<KoreographyEvent>> track in tracks)
            {
                foreach (KoreographyEvent koreoEvent in track.Value)
                {
                    if (koreoEvent.StartSample >= from && koreoEvent.StartSample < to)
                    {
                        koreographer.Raise(track.Key, koreoEvent);
                    }
                }
            }
        }

        // The source playing SourceClip, else any source holding it.
        private AudioSource FindSource()
        {
            if (SourceClip == null)
            {
                return null;
            }
            AudioSource found = null;
            foreach (Object candidate in FindObjectsOfType(typeof(AudioSource)))
            {
                AudioSource source = (AudioSource)candidate;
                if (source.clip != SourceClip)
                {
                    continue;
                }
                if (source.isPlaying)
                {
                    return source;
                }
                if (found == null)
                {
                    found = source;
                }
            }
            return found;
        }
    }
}
