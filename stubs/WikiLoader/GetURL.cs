// Stand-in for the Wikipedia-loader asset's download helper (GetURL): fetches a URL through the engine's WWW in a
// coroutine and hands the finished WWW to the callback.
using System.Collections;
using UnityEngine;

public class GetURL : MonoBehaviour
{
    public delegate void GetUrlDelegate(WWW www);

    /// <summary>Starts the request; the callback runs in the frame the download ends (also on an error).</summary>
    public void getURL(string url, GetUrlDelegate callback)
    {
        StartCoroutine(Download(url, callback));
    }

    private IEnumerator Download(string url, GetUrlDelegate callback)
    {
        WWW www = new WWW(url);
        yield return www;
        if (callback != null)
        {
            callback(www);
        }
    }
}
