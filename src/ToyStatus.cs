/// <summary>
/// A toy's state: no action, in action, or collected.
/// </summary>
public enum ToyStatus
{
    NoAction,
    Action,
    Collected
}
