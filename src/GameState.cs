/// <summary>
/// The states a game can be in: not started, playing, completed or failed.
/// </summary>
public enum GameState
{
    NotStarted,
    Playing,
    Completed,
    Failed
}
