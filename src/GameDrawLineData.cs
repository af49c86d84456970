/// <summary>
/// The coins won in the current draw-line game.
/// </summary>
public static class GameDrawLineData
{
    public static int Current_Coin = 0;
}
