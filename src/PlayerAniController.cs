using ICode;
using UnityEngine;

/// <summary>
/// Sets the pet's talk and listen flags on its Animator.
/// </summary>
public class PlayerAniController : MonoBehaviour
{
    public Animator anim;

    void Awake()
    {
        if (anim == null)
            anim = GetComponent<Animator>();
    }

    public void SetTalkState(bool value)
    {
        anim.SetBool("Talk", value);
    }

    public void SetListenState(bool value)
    {
        anim.SetBool("Listen", value);
    }

    /// <summary>
    /// False while the pet plays an action: the conversation's "Reply" variable is not 0 from
    /// PlayerAction.doAction until SetIdleState.
    /// </summary>
    public bool IsCanSpeak()
    {
        if (PlayerListenController.main == null)
            return true;
        FsmInt reply = PlayerListenController.main.behaviour.stateMachine.GetVariable("Reply") as FsmInt;
        return reply == null || reply.Value == 0;
    }
}
