using UnityEngine;

/// <summary>
/// Starts the scene's Reaction assets, as PLayerReactionCollection does for PlayerReaction.
/// </summary>
public class ReactionCollection : MonoBehaviour {

    public Reaction[] reactions = new Reaction[0];

    void Start()
    {
        for (int i = 0; i < reactions.Length; i++)
        {
            reactions[i].Init();
        }
    }
}
