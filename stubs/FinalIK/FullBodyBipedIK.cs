// Stand-in for Final IK's full-body biped solver (RootMotion.FinalIK.FullBodyBipedIK): a working replacement with no
// solver; src only switches it on and off (enabled).
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class FullBodyBipedIK : MonoBehaviour
    {
    }
}
