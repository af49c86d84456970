/*
 * Player reaction whose immediate effect finds the scene's FadeIn component and starts its fade-in
 * with argument 2.
 */
using UnityEngine;

public class PLayerEffectReaction : PlayerReaction {
    protected override void SpecificInit()
    {
        base.SpecificInit();

    }
    protected override void ImmediateReaction(MonoBehaviour monoBehaviour)
    {
        
        FindObjectOfType<FadeIn>().StartFadeIn(2);

    }
}
