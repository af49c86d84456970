// Stand-in for the Unity Ads service (UnityEngine.Advertisements.ShowOptions): a stand-in holding the result callback.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }
}
