/*
 * Routes navigation out of a small-game screen. Buttons and the Escape key play a click sound,
 * then either load a named scene or pass the saved previous scene to
 * MobileAdsManager.main.ShowInterstitialAds. The button callbacks do nothing while
 * PlayerPrefsKey.IsMouseOverUI is true, but Escape does not check it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CommonGamesControl : MonoBehaviour {

    public AudioSource AudioSet;
    public AudioClip ClickButtonSound;

    public void BackToScene()
    {
        if (PlayerPrefsKey.IsMouseOverUI)
        {
            return;
        }

        PlaySound(ClickButtonSound);
        // Falls back to PlayerPrefsKey.previousSceneName when no PreviousScene key is stored.
        string previousScene = PlayerPrefs.GetString("PreviousScene", PlayerPrefsKey.previousSceneName);

        MobileAdsManager.main.ShowInterstitialAds(previousScene);

    }


    public void LoadSmallGames(string sceneName)
    {
        if (PlayerPrefsKey.IsMouseOverUI)
        {
            return;
        }

        PlaySound(ClickButtonSound);
        SceneManager.LoadScene(sceneName);
    }


    void PlaySound(AudioClip clip)
    {
        AudioSet.PlayOneShot(clip);
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PlaySound(ClickButtonSound);
            string previousScene = PlayerPrefs.GetString("PreviousScene", PlayerPrefsKey.previousSceneName);

            MobileAdsManager.main.ShowInterstitialAds(previousScene);

        }
    }

    void Start()
    {
        // Time.timeScale is global and outlasts scene loads, so it is reset to normal speed here.
        Time.timeScale = 1;
    }
}
