// Stand-in for Final IK's interaction target (RootMotion.FinalIK.InteractionObject): a working replacement; it marks the
// object an InteractionSystem can pick up, and the other objects the pick-up's OnPickUp message goes to.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class InteractionObject : MonoBehaviour
    {
        /// <summary>Host: the recipients the interaction's OnPickUp messages name, besides this object.</summary>
        public GameObject[] recipients = new GameObject[0];
    }
}
