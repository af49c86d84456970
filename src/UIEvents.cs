/*
 * Runs the exit flow of a line-drawing mini game. Escape opens an exit prompt, pausing the
 * manager's is_rune flag and the player camera; if the result panel is already showing, Escape
 * leaves the game instead. Confirming swaps the prompt for the result panel, and cancelling
 * restores the camera and flag. Leaving records Time.time, adds the current coins and requests an
 * interstitial ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
                
/// <summary>
/// 不允许脚本重复挂载
/// </summary>
[DisallowMultipleComponent]
public class UIEvents : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static UIEvents instance;

    public GameObject _obj_result;
    public GameObject _obj_isexit;
    public GameDrawLine.GameManager _manager;
    public Camera PlayerCamera;

    void Awake()
    {
        instance = this;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ButtonIsExitGame();
        }
    }

    /// <summary>
    /// 加载场景
    /// </summary>
    public void LoadGameScene()
    {
        StartCoroutine(LoadSceneAsync("GameDrawLine"));
    }

    /// <summary>
    /// 加载下一个场景
    /// </summary>
    public void LoadNextScene()
    {
        StartCoroutine(LoadSceneAsync("GameDrawLine"));
    }
   
    /// <summary>
    /// 加载场景
    /// </summary>
    /// <param name="sceneName">场景名称</param>
    /// <returns></returns>
    private IEnumerator LoadSceneAsync(string sceneName)
    {
        if (!string.IsNullOrEmpty(sceneName))
        {
            AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
            // Yields one frame per check until Unity reports the load finished.
            while (!async.isDone)
            {
                yield return 0;
            }
        }
    }

    public void ButtonIsExitGame()
    {
        // A second Escape while results are shown exits rather than reopening the prompt.
        if (_obj_result.activeSelf)
        {
            BackTOSelectGameScene();
        }
        else
        {
            _manager.is_rune = false;
            _obj_isexit.SetActive(true);
            PlayerCamera.enabled = false;
        }
    }

    public void ButtonYes()
    {
        _obj_isexit.SetActive(false);
        _obj_result.SetActive(true);
    }

    public void ButtonNo()
    {
        PlayerCamera.enabled = true;
        _manager.is_rune = true;
        _obj_isexit.SetActive(false);
    }

    public void BackTOSelectGameScene()
    {
        ExitLittleGame();
    }

    void ExitLittleGame()
    {
        AddHappyValue();
        PlayerPrefsKey.AddGameCoins(GameDrawLineData.Current_Coin);
        MobileAdsManager.main.ShowInterstitialAds("SmallGamesScene");
    }

    void AddHappyValue()
    {
        // Time.time counts seconds since the application started.
        LittleGameData.Game_Start_Time = Time.time;
    }

}
