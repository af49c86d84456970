/*
 * Drives one Unity Ads button or box whose behaviour is chosen at Start by its flags, checked in
 * the order IsLoad, IsReward, IsShowImmediately. In load mode ChildBox stays hidden until the
 * "rewardedVideo" placement is ready, which LoadDelay polls for if it was not ready at Start. In
 * reward mode the whole object hides itself when that placement is not ready. Otherwise a "video"
 * ad may be shown at once. Clicks go through OnClickBox to show the rewarded placement, and
 * HandleShowResult pays out on a finished view and refreshes CoinText.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsVideo : MonoBehaviour {

    public GameObject GiveCoinAni;
    public UILabel CoinText;
    public bool IsShowImmediately = true;

    public bool IsReward;

    public bool IsLoad;
    public GameObject ChildBox;
    int LoadNumber;

	// Use this for initialization
	void Start () {
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(Advertisement.gameId);
        }

        if (IsLoad)
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                ChildBox.SetActive(true);
            }
            else
            {
                LoadNumber = 0;
                // The first poll runs after 1 second, then every 2 seconds.
                InvokeRepeating("LoadDelay", 1, 2);
            }
        }
        else if (IsReward)
        {
            if (!Advertisement.IsReady("rewardedVideo"))
            {
                gameObject.SetActive(false);
            }
            if (CoinText)
            {
                CoinText.text = PlayerPrefsKey.GetGameCoins().ToString();
            }
        }
        else if (IsShowImmediately && Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
	}
    void LoadDelay()
    {
        LoadNumber++;
        // The cancel comes before the readiness check, so the fourth call still checks; polling
        // covers about 1, 3, 5 and 7 seconds after Start.
        if (LoadNumber >= 4)
        {
            CancelInvoke();
        }
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ChildBox.SetActive(true);
        }
    }

    void OnMouseDown()
    {
        OnClickBox();
    }
    public void OnClickBox()
    {
        // In load mode clicks are ignored until Start or LoadDelay has revealed ChildBox.
        if (IsLoad && !ChildBox.activeSelf)
        {
            return;
        }
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(Advertisement.gameId);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // When a coin animation is assigned, only that animation is activated; the direct
                // grant of 10 coins happens only without it.
                if (GiveCoinAni)
                {
                    GiveCoinAni.SetActive(true);
                }
                else
                {
                    PlayerPrefsKey.AddGameCoins(10);
                }
                if (CoinText)
                {
                    CoinText.text = PlayerPrefsKey.GetGameCoins().ToString();
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
