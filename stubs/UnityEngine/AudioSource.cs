// Stand-in for Unity's engine (UnityEngine.AudioSource): a stand-in that keeps playback state; no sound output.
// The play position follows Time.time (scaled game time) times pitch; a clip that is not looping stops at its end.
// Play() on a paused source resumes it; otherwise Play() starts from the beginning.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioSource : AudioBehaviour
    {
        private AudioClip currentClip;
        private float currentPitch = 1f;
        private bool playing;
        private bool paused;
        // Play position (seconds) at anchorTime; while playing it advances with Time.time * pitch.
        private double anchorPosition;
        private double anchorTime;
        // Created on first use, so a clone made by Instantiate does not share its original's record.
        private List<AudioClip> oneShots;

        public AudioClip clip
        {
            get { return currentClip; }
            set
            {
                Stop();
                currentClip = value;
            }
        }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool mute { get; set; }

        public float pitch
        {
            get { return currentPitch; }
            set
            {
                Anchor();
                currentPitch = value;
            }
        }

        public bool isPlaying
        {
            get
            {
                Advance();
                return playing;
            }
        }

        /// <summary>Play position in seconds.</summary>
        public float time
        {
            get
            {
                Advance();
                return (float)anchorPosition;
            }
        }

        /// <summary>Every clip PlayOneShot was asked to play, in order (stand-in record for tests).</summary>
        public IReadOnlyList<AudioClip> playedOneShots
        {
            get { return oneShots ?? (IReadOnlyList<AudioClip>)Array.Empty<AudioClip>(); }
        }

        public void Play()
        {
            if (!paused)
            {
                anchorPosition = 0d;
            }
            paused = false;
            anchorTime = Time.time;
            playing = currentClip != null && currentClip.length > 0f;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            anchorPosition = 0d;
        }

        public void Pause()
        {
            Advance();
            if (playing)
            {
                playing = false;
                paused = true;
            }
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (oneShots == null)
            {
                oneShots = new List<AudioClip>();
            }
            oneShots.Add(clip);
        }

        /// <summary>
        /// The last samples.Length output samples of the given channel: the clip's samples just before the play
        /// position, times volume (zero when muted or not playing).
        /// </summary>
        public void GetOutputData(float[] samples, int channel)
        {
            Array.Clear(samples, 0, samples.Length);
            if (!isPlaying || mute)
            {
                return;
            }
            int length = currentClip.samples;
            int channels = currentClip.channels;
            if (channel < 0 || channel >= channels)
            {
                return;
            }
            Microphone.Sync(currentClip);
            float[] data = currentClip.data;
            long end = (long)(anchorPosition * currentClip.frequency);
            for (int i = 0; i < samples.Length; i++)
            {
                long index = end - samples.Length + i;
                if (index < 0 && !loop)
                {
                    continue;
                }
                index = ((index % length) + length) % length;
                samples[i] = data[index * channels + channel] * volume;
            }
        }

        // Moves the anchor to now, so a later pitch change applies from here on.
        private void Anchor()
        {
            Advance();
            anchorTime = Time.time;
        }

        private void Advance()
        {
            if (!playing)
            {
                return;
            }
            if (currentClip == null)
            {
                Stop();
                return;
            }
            double now = Time.time;
            double position = anchorPosition + (now - anchorTime) * currentPitch;
            double length = currentClip.length;
            if (position >= length || position < 0d)
            {
                if (!loop || length <= 0d)
                {
                    Stop();
                    return;
                }
                position = ((position % length) + length) % length;
            }
            anchorPosition = position;
            anchorTime = now;
        }
    }
}
