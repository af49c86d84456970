/*
 * Holds a set of player reactions, calls Init on each at Start, and when React is called triggers
 * each one in array order with this collection as the MonoBehaviour context.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class PLayerReactionCollection : MonoBehaviour {

    [HideInInspector]
    public InteractionObject interactionObj;

    public PlayerReaction[] reactions = new PlayerReaction[0];

    void Start()
    {
        
        for (int i = 0; i < reactions.Length; i++)
        {
            reactions[i].Init();
        }
    }

    public void React()
    {
        for (int i = 0; i < reactions.Length; i++)
        {
            // IK transfer reactions receive the interaction object currently set on this
            // collection just before they react.
            PLayerFinalIkTransferReaction ikReaction = reactions[i] as PLayerFinalIkTransferReaction;
            if(ikReaction)
            {
                ikReaction.interactionObj = interactionObj;
            }

            reactions[i].React(this);
        }
    }
	
}
