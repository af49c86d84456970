// Stand-in for Final IK's interaction target (RootMotion.FinalIK.InteractionObject): a working replacement; it marks the
// object an InteractionSystem can pick up.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class InteractionObject : MonoBehaviour
    {
    }
}
