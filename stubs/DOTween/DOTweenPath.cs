// Stand-in for DOTween Pro (DG.Tweening.DOTweenPath): a path component that plays its transform along its waypoints.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        /// <summary>Seconds the whole path takes.</summary>
        public float duration = 1f;

        /// <summary>World-space points after the start position (what the editor would hold; set by the host).</summary>
        public List<Vector3> waypoints = new List<Vector3>();

        private Tween tween;

        /// <summary>Resumes the paused path tween, or starts one from the current position (a Catmull-Rom curve through the waypoints).</summary>
        public void DOPlay()
        {
            if (tween != null && !tween.killed && ReferenceEquals(tween.target, transform))
            {
                tween.paused = false;
                return;
            }
            Transform t = transform;
            tween = ShortcutExtensions.PathTween(t, waypoints.ToArray(), duration, 10, () => t.position, v => t.position = v);
        }
    }
}
