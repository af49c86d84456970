// Stand-in for Unity UI (UnityEngine.UI.Graphic): a stand-in; nothing is drawn. CrossFadeAlpha moves the alpha
// (read through the stand-in's alpha property) from its current value to the target over the duration, in
// scaled game time (Time.time; ignoreTimeScale is not honoured).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private float fadeFrom = 1f;
        private float fadeTo = 1f;
        private float fadeStart;
        private float fadeDuration;

        /// <summary>The alpha the cross-fade has reached now (1 before any CrossFadeAlpha).</summary>
        public float alpha
        {
            get
            {
                if (fadeDuration <= 0f)
                {
                    return fadeTo;
                }
                float t = (Time.time - fadeStart) / fadeDuration;
                if (t >= 1f)
                {
                    return fadeTo;
                }
                if (t <= 0f)
                {
                    return fadeFrom;
                }
                return fadeFrom + (fadeTo - fadeFrom) * t;
            }
        }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = this.alpha;
            fadeTo = alpha;
            fadeStart = Time.time;
            fadeDuration = duration;
        }
    }
}
