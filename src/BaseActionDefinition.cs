using UnityEngine;

/// <summary>
/// Base of the pet's conversation actions. PlayerListenController sets ListionController to itself,
/// starts the action with doAction and its routine with doMethodByName, and ends it with
/// SetIdleState.
/// </summary>
public abstract class BaseActionDefinition : MonoBehaviour
{
    public PlayerListenController ListionController;

    public abstract void doAction();

    public abstract void doMethodByName(string name);

    public abstract void SetIdleState();
}
