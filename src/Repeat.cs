/// <summary>
/// Flags a repeat action on the shared listen controller: doAction marks an action in progress and
/// sets "Repeat" true, SetIdleState clears it and disables the stop button, and the static StopAll
/// event ends the action while the status is Repeat.
/// </summary>
public class Repeat : BaseActionDefinition
{
    void Start()
    {
        PlayerListenController.StopAll += new PlayerListenController.StopAllAction(stopAll);
    }

    void OnDestroy()
    {
        // A fresh delegate still unsubscribes, since delegates match by target and method;
        // otherwise the static event would keep calling this destroyed object.
        PlayerListenController.StopAll -= new PlayerListenController.StopAllAction(stopAll);
    }

    /// <summary>
    /// Virtual function for doAction
    /// </summary>
    public override void doAction()
    {
        UnityEngine.Debug.Log("---------Repeat----------");

        ListionController.isDoAction = true;
        ListionController.behaviour.stateMachine.SetVariable("Repeat", true);
    }


    /// <summary>
    /// 呼叫指定的函式
    /// </summary>
    /// <param name="name"></param>
    public override void doMethodByName(string name)
    {
        base.Invoke(name, 0.5f);
    }

    void stopAll()
    {
        if (ListionController.currentStatus == PlayerListenStatus.Repeat)
        {
            UnityEngine.Debug.Log("Repeat_stopAll");
            ListionController.isDoAction = false;
            // Stop resets "Reply" to 0, not "Repeat".
            Stop();
        }
    }

    public void Stop()
    {
        ListionController.behaviour.stateMachine.SetVariable("Reply", 0);
    }

    public override void SetIdleState()
    {
        ListionController.behaviour.stateMachine.SetVariable("Repeat", false);
        ListionController.SetStopButtonState(false);
    }
}
