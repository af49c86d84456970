// Stand-in for Final IK's poser (RootMotion.FinalIK.Poser): a working replacement that keeps the pose target and weight
// (InteractionSystem sets them on a pick-up; src releases them).
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class Poser : MonoBehaviour
    {
        public Transform poseRoot;
        public float weight;
    }
}
