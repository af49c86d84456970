/*
 * Player reaction with no immediate effect; its initialization only defers to the base class.
 */
using UnityEngine;

public class PlayerAnimationreaction : PlayerReaction {

    protected override void SpecificInit()
    {
        base.SpecificInit();

    }

    protected override void ImmediateReaction(MonoBehaviour monoBehaviour)
    {
        
    }
}
