/*
 * Starts a FinalIK interaction on effect_type with interactionObj, as the enter reaction does, and
 * does nothing while interactionObj is null.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class PLayerFinalIkTransferReaction : PlayerReaction {

    public InteractionSystem interactionSystem;
    /// <summary>
    /// Hidden from the Inspector, so it stays null until code assigns it.
    /// </summary>
    [HideInInspector]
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
            interactionSystem.StartInteraction(effect_type, interactionObj, true);
        }
    }
}
