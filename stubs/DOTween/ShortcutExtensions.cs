// Stand-in for DOTween (DG.Tweening.ShortcutExtensions): the Transform tweens src starts, DOKill and DOPause.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Moves to endValue while hopping numJumps times, jumpPower high; start read when it starts.</summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Sequence tween = new Sequence(target, duration);
            Vector3 start = Vector3.zero;
            int jumps = Math.Max(1, numJumps);
            tween.startup = () => start = target.position;
            tween.length = () => Vector3.Distance(start, endValue);
            tween.apply = e =>
            {
                if (e >= 1f)
                {
                    target.position = endValue;
                    return;
                }
                Vector3 p = Lerp(start, endValue, e);
                float s = e * jumps;
                s -= (float)Math.Floor(s);
                p.y += 4f * jumpPower * s * (1f - s);
                target.position = p;
            };
            return tween;
        }

        /// <summary>
        /// snapping is ignored in this stub, and likewise in DOLocalMove and DOJump; DOTween rounds
        /// the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return MoveTween(target, duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return MoveTween(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return MoveTween(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Follows a curve from the current position through the path's points (world space).</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            // pathType and pathMode are ignored here and in DOLocalPath, so the points are always
            // joined by a Catmull-Rom curve. DOTween draws straight segments for PathType.Linear
            // and uses pathMode to orient the target.
            return PathTween(target, path, duration, resolution, () => target.position, v => target.position = v);
        }

        /// <summary>As DOPath, in the parent's space (localPosition), 10 samples per segment.</summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
        {
            return PathTween(target, path, duration, 10, () => target.localPosition, v => target.localPosition = v);
        }

        /// <summary>Turns from the current Euler angles to endValue through their whole difference (more than 360 if asked).</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            // mode is ignored, so each Euler angle always travels its full difference: a turn from
            // 350 to 10 degrees sweeps 340 degrees backwards. DOTween's default Fast mode takes
            // the short 20-degree way.
            Tweener tween = new Tweener(target, duration);
            Vector3 start = Vector3.zero;
            tween.startup = () => start = target.rotation.eulerAngles;
            tween.length = () => Vector3.Distance(start, endValue);
            tween.apply = e => target.rotation = Quaternion.Euler(Lerp(start, endValue, e));
            return tween;
        }

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            Tweener tween = new Tweener(target, duration);
            Quaternion start = Quaternion.identity;
            tween.startup = () => start = target.rotation;
            tween.apply = e => target.rotation = e >= 1f ? endValue : Quaternion.Lerp(start, endValue, e);
            return tween;
        }

        /// <summary>Stops the target's tweens (completing them first if asked); returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            List<Tween> tweens = Tween.Of(target);
            foreach (Tween tween in tweens)
            {
                if (complete && !tween.completed)
                {
                    tween.Complete();
                }
                tween.killed = true;
            }
            return tweens.Count;
        }

        /// <summary>Pauses the target's playing tweens; returns how many.</summary>
        public static int DOPause(this Component target)
        {
            int count = 0;
            foreach (Tween tween in Tween.Of(target))
            {
                if (!tween.paused && !tween.completed)
                {
                    tween.paused = true;
                    count++;
                }
            }
            return count;
        }

        private static Tweener MoveTween(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 endValue)
        {
            Tweener tween = new Tweener(target, duration);
            Vector3 start = Vector3.zero;
            tween.startup = () => start = get();
            tween.length = () => Vector3.Distance(start, endValue);
            tween.apply = e => set(Lerp(start, endValue, e));
            return tween;
        }

        internal static Tweener PathTween(Transform target, Vector3[] path, float duration, int resolution, Func<Vector3> get, Action<Vector3> set)
        {
            Tweener tween = new Tweener(target, duration);
            List<Vector3> curve = null;
            List<float> lengths = null;
            tween.startup = () =>
            {
                List<Vector3> points = new List<Vector3>();
                points.Add(get());
                points.AddRange(path);
                curve = CatmullRom(points, Math.Max(1, resolution));
                lengths = new List<float>();
                float total = 0f;
                lengths.Add(0f);
                for (int i = 1; i < curve.Count; i++)
                {
                    total += Vector3.Distance(curve[i - 1], curve[i]);
                    lengths.Add(total);
                }
            };
            tween.length = () => lengths[lengths.Count - 1];
            tween.apply = e => set(PointAt(curve, lengths, e));
            return tween;
        }

        /// <summary>Samples a Catmull-Rom curve through the points (ends repeated as their own neighbours).</summary>
        private static List<Vector3> CatmullRom(List<Vector3> points, int resolution)
        {
            List<Vector3> curve = new List<Vector3>();
            curve.Add(points[0]);
            for (int i = 0; i + 1 < points.Count; i++)
            {
                Vector3 p0 = points[Math.Max(0, i - 1)];
                Vector3 p1 = points[i];
                Vector3 p2 = points[i + 1];
                Vector3 p3 = points[Math.Min(points.Count - 1, i + 2)];
                for (int k = 1; k <= resolution; k++)
                {
                    if (k == resolution)
                    {
                        curve.Add(p2);
                        continue;
                    }
                    float t = (float)k / resolution;
                    float t2 = t * t;
                    float t3 = t2 * t;
                    Vector3 a = p1 * 2f;
                    Vector3 b = (p2 - p0) * t;
                    Vector3 c = (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2;
                    Vector3 d = (p1 * 3f - p0 - p2 * 3f + p3) * t3;
                    curve.Add((a + b + c + d) * 0.5f);
                }
            }
            return curve;
        }

        /// <summary>The point a fraction e of the way along the sampled curve, by length.</summary>
        private static Vector3 PointAt(List<Vector3> curve, List<float> lengths, float e)
        {
            int last = curve.Count - 1;
            float total = lengths[last];
            if (e >= 1f || last == 0)
            {
                return curve[last];
            }
            if (total <= 0f)
            {
                return curve[0];
            }
            float d = Math.Max(0f, e) * total;
            int i = 1;
            while (i < last && lengths[i] < d)
            {
                i++;
            }
            float span = lengths[i] - lengths[i - 1];
            float f = span > 0f ? (d - lengths[i - 1]) / span : 1f;
            return Lerp(curve[i - 1], curve[i], f);
        }

        /// <summary>a + (b - a) * t, exactly b at t = 1.</summary>
        private static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            if (t >= 1f)
            {
                return b;
            }
            return a + (b - a) * t;
        }
    }
}
