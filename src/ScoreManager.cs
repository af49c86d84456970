/// <summary>
/// The number whack game's score.
/// </summary>
public static class ScoreManager
{
    public static int score = 0;
}
