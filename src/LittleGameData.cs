/// <summary>
/// Bookkeeping the small games share for the session.
/// </summary>
public static class LittleGameData
{
    public static int Game_BreakOut_Ads_Num = 0;

    public static float Game_Start_Time = 0f;
}
