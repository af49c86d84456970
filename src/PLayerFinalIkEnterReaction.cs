/*
 * Starts a FinalIK interaction between the chosen effector, the right hand by default, and
 * interactionObj; nothing happens while interactionObj is unassigned.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class PLayerFinalIkEnterReaction : PlayerReaction {

    public InteractionSystem interactionSystem;
    public InteractionObject interactionObj;
    public FullBodyBipedEffector effect_type = FullBodyBipedEffector.RightHand;
    protected override void SpecificInit()
    {
        base.SpecificInit();
    }

    protected override void ImmediateReaction(MonoBehaviour monoBehaviour)
    {
        if (interactionObj)
        {
            // Passing true lets this interrupt an interaction already running on that effector.
            interactionSystem.StartInteraction(effect_type, interactionObj, true);
        }
    }
}
