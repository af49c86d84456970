/// <summary>
/// What the pet does with what it hears: answers it, or repeats it back (set when an utterance with
/// repeatId or "NoNetwork" ends; the stop button leaves it).
/// </summary>
public enum PlayerListenStatus
{
    Normal,
    Repeat
}
