/// <summary>
/// Drives the shared state machine for a player action: doAction sets "Reply" to 6, SetIdleState
/// resets it to 0, and doMethodByName runs one of the routines below after a delay.
/// </summary>
public class PlayerAction : BaseActionDefinition
{

    /// <summary>
    /// Virtual function for doAction
    /// </summary>
    public override void doAction()
    {
        UnityEngine.Debug.Log("---------PlayerAction----------");
        ListionController.behaviour.stateMachine.SetVariable("Reply", 6);
    }

    /// <summary>
    /// 呼叫指定的函式
    /// </summary>
    /// <param name="name"></param>
    public override void doMethodByName(string name)
    {
        // Runs the named method after 0.5 seconds; the private routines below are reached only
        // through this string lookup.
        base.Invoke(name, 0.5f);
    }
    //刷牙
    void BrushTeeth()
    {
        UnityEngine.Debug.Log("---------BrushTeeth-------");
    }
    //洗澡
    void TakeBath()
    {
        UnityEngine.Debug.Log("------TakeBath----------");
    }
    //吃飯
    void ToEat()
    {
        UnityEngine.Debug.Log("----ToEat------------");
    }
    //上廁所
    void ToRestroom()
    {
        UnityEngine.Debug.Log("--------ToRestroom--------");
    }


    public override void SetIdleState()
    {
        // Zero undoes the 6 written by doAction.
        ListionController.behaviour.stateMachine.SetVariable("Reply", 0);
    }

}
