// Stand-in for the Unity Ads service (UnityEngine.Advertisements.ShowResult): a stand-in, plain enum.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
