// Stand-in for the word-puzzle plug-in (WordGame.Tween): only its style enum, which screen changes take.
namespace WordGame
{
    public class Tween
    {
        public enum TweenStyle
        {
            EaseOut
        }
    }
}
