// Stand-in for the word-puzzle plug-in (WordGame.GameManager): keeps when the next daily puzzle is available.
using System;

namespace WordGame
{
    public class GameManager : SingletonComponent<GameManager>
    {
        /// <summary>When the next daily puzzle may start (local time); the host may set it. Default: now.</summary>
        public DateTime NextDailyPuzzleAt { get; set; } = DateTime.Now;

        /// <summary>Starts today's puzzle: the next one is available at the coming midnight.</summary>
        public void StartDailyPuzzle()
        {
            NextDailyPuzzleAt = DateTime.Today.AddDays(1);
        }
    }
}
