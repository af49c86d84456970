// Stand-in for the word-puzzle plug-in (WordGame.UIScreenController): keeps which screen is shown; screens change at
// once (nothing is animated).
using System;

namespace WordGame
{
    public class UIScreenController : SingletonComponent<UIScreenController>
    {
        /// <summary>The id of the screen shown last, or null before any Show.</summary>
        public string CurrentScreenId { get; private set; }

        public void Show(string id, bool back, bool immediate, bool overlay, Tween.TweenStyle style, Action onTweenFinished, object data)
        {
            CurrentScreenId = id;
            if (onTweenFinished != null)
            {
                onTweenFinished();
            }
        }
    }
}
