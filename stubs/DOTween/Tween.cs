// Stand-in for DOTween (DG.Tweening.Tween): a tween advanced once per engine frame by Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// One running tween. It waits its delay, then reads its start values (Startup), then applies
    /// the eased progress each frame until its duration has passed; a speed-based tween's duration
    /// is its length divided by the given speed. All live tweens are advanced in one frame hook and
    /// cleared by EngineHost.Reset.
    /// </summary>
    public abstract class Tween
    {
        private static readonly List<Tween> live = new List<Tween>();

        internal readonly UnityEngine.Object target;
        internal float duration;
        internal float delay;
        internal bool speedBased;
        internal bool autoKill = true;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal TweenCallback onStepComplete;
        internal Action startup;
        internal Action<float> apply;
        internal Func<float> length;

        private float delayElapsed;
        private float elapsed;
        private bool started;
        internal bool paused;
        internal bool completed;
        internal bool killed;

        static Tween()
        {
            EngineHost.AddFrameHook(UpdateAll);
            EngineHost.AddResetHook(live.Clear);
        }

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            live.Add(this);
        }

        private static void UpdateAll()
        {
            float deltaTime = Time.deltaTime;
            Tween[] now = live.ToArray();
            foreach (Tween tween in now)
            {
                tween.Advance(deltaTime);
            }
            live.RemoveAll(t => t.killed);
        }

        /// <summary>Tweens on the target that are not killed (for DOKill/DOPause).</summary>
        internal static List<Tween> Of(UnityEngine.Object target)
        {
            List<Tween> found = new List<Tween>();
            foreach (Tween tween in live)
            {
                if (!tween.killed && ReferenceEquals(tween.target, target))
                {
                    found.Add(tween);
                }
            }
            return found;
        }

        private void Advance(float deltaTime)
        {
            if (killed)
            {
                return;
            }
            if (target == null)
            {
                killed = true;
                return;
            }
            if (paused || completed)
            {
                return;
            }
            if (delayElapsed < delay)
            {
                delayElapsed += deltaTime;
                if (delayElapsed < delay)
                {
                    return;
                }
                deltaTime = delayElapsed - delay;
            }
            Start();
            elapsed += deltaTime;
            float t = duration > 0f ? elapsed / duration : 1f;
            if (t >= 1f)
            {
                Complete();
            }
            else
            {
                apply(Evaluate(ease, t));
            }
        }

        private void Start()
        {
            if (started)
            {
                return;
            }
            started = true;
            startup();
            if (speedBased)
            {
                float speed = duration;
                float distance = length != null ? length() : 0f;
                duration = speed > 0f ? distance / speed : 0f;
            }
        }

        /// <summary>Jumps to the end value and calls the callbacks once.</summary>
        internal void Complete()
        {
            Start();
            apply(1f);
            completed = true;
            if (autoKill)
            {
                killed = true;
            }
            if (onStepComplete != null)
            {
                onStepComplete();
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutSine:
                    return (float)(0.5 - 0.5 * Math.Cos(Math.PI * t));
                default:
                    return t * (2f - t);
            }
        }
    }
}
