// Stand-in for Final IK's effector names (RootMotion.FinalIK.FullBodyBipedEffector): a working replacement.
namespace RootMotion.FinalIK
{
    public enum FullBodyBipedEffector
    {
        RightHand
    }
}
