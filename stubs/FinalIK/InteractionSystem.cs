// Stand-in for Final IK's interaction system (RootMotion.FinalIK.InteractionSystem): a working replacement, at once and
// without animation. StartInteraction picks the object up with the effector's bone: the object is parented to the bone
// and moved onto it, a Rigidbody on it turns kinematic, a Poser on the bone gets poseRoot = the object and weight 1, and
// the object's GameObject and its recipients get SendMessage("OnPickUp", bone).
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class InteractionSystem : MonoBehaviour
    {
        /// <summary>Host: the right-hand bone (as the rig would give it); this object's transform when unset.</summary>
        public Transform rightHand;

        public bool StartInteraction(FullBodyBipedEffector effector, InteractionObject interactionObject, bool interrupt)
        {
            if (interactionObject == null)
            {
                return false;
            }
            Transform bone = rightHand != null ? rightHand : transform;
            Transform target = interactionObject.transform;
            target.parent = bone;
            target.position = bone.position;
            Rigidbody body = interactionObject.GetComponent<Rigidbody>();
            if (body != null)
            {
                body.isKinematic = true;
            }
            Poser poser = bone.GetComponent<Poser>();
            if (poser != null)
            {
                poser.poseRoot = target;
                poser.weight = 1f;
            }
            interactionObject.gameObject.SendMessage("OnPickUp", bone);
            foreach (GameObject recipient in interactionObject.recipients)
            {
                recipient.SendMessage("OnPickUp", bone);
            }
            return true;
        }
    }
}
