/*
 * Runs one round of a brick-breaking game and its score, coin and result screens. Start caches
 * every Block and Ball in the scene. Update then waits for a click that is not over the UI to
 * launch the balls, and each frame checks whether all blocks are destroyed or no ball remains.
 * SwitchTo applies each state's sound, feedback text and panels, and on completion it credits the
 * round's coins. Escape opens a confirmation panel and pauses time; its buttons either end the
 * round as completed or return it to the not-started state.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;      

using UnityEngine.SceneManagement; 



[RequireComponent(typeof(AudioSource))]
public class GameBreakManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened manager.
    /// </summary>
    public static GameBreakManager instance = null;

	public GUIText FeedbackText;
	
	public string GameNotStartedText;
	public string GameCompletedText;
	public string GameFailedText;
	
	public AudioClip StartSound;
	public AudioClip FailedSound;

	private GameState currentState;
	
	private Block[] allBlocks;
	private Ball[] allBalls;

    public GameObject _objresult;

    public GameObject _objmain;

    public GameObject _objissure;

    public UILabel label_score;

    public UILabel label_best_score;

    public UILabel label_coin;


    public UILabel win_you_score;

    public UILabel win_you_coin;


    public UILabel win_best_score;

    public int coin =0;

    public int score = 0;

    public int best_score=0;


    public static bool is_touched = false; //是否点击
    public static int touch_count = 0;

    

    void Awake() {
        instance = this;
    }
	
	// Use this for initialization
	void Start () {

        // Time.timeScale is global and survives a scene reload, so a pause left by the exit dialog
        // is cleared here.
        Time.timeScale = 1;
		
		// A one-time snapshot: blocks are later checked through their BlockIsDestroyed flag, and
		// objects spawned after Start are not counted.
		allBlocks =     FindObjectsOfType(typeof(Block)) as Block[];
		allBalls = 		FindObjectsOfType(typeof(Ball))  as Ball[];
		
		SwitchTo(GameState.NotStarted);

        _objresult.SetActive(false);

        _objmain.SetActive(true);

        _objissure.SetActive(false);


        InitData();
	}

    //初始化数据
    void InitData() {

        coin =0;
        score =0;
        best_score = PlayerPrefs.GetInt("GameBreakBestScore",0);
        label_score.text = score.ToString();
        label_best_score.text = best_score.ToString();
        win_best_score.text = best_score.ToString();
        label_coin.text = coin.ToString();
    
    }

    public void SetScore(int num) 
    {
        score = score+num;
        // Uses >=, so the best score follows the current score and is saved at once; with best 50
        // and score 45, SetScore(10) stores 55.
        if (score >= best_score)
        {
            best_score = score;
            PlayerPrefs.SetInt("GameBreakBestScore",best_score);
        }
        label_score.text = score.ToString();
        label_best_score.text = best_score.ToString();
        win_best_score.text = best_score.ToString();
        
    
    }
    public void SetCoin(int num)
    {

        coin = coin + num;
        label_coin.text = coin.ToString();
    
    
    }


    bool IsMouseOverUI
    {
        get
        {
           
            Vector3 mousePosition = Input.mousePosition;

            // When the UI camera's raycast hits a collider, the hit counts as over the UI.
            GameObject overUI = UICamera.Raycast(mousePosition)?UICamera.lastHit.collider.gameObject:null;

            if (overUI != null)
                return true;
            
            return false;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown("escape"))
        {
            ButtonIsExitGame();
        }
        switch (currentState) {
			
		case GameState.NotStarted:

                // Returning ends this frame's Update, so a click on a UI button does not also
                // launch the balls.
                if (IsMouseOverUI) return;


               if (Input.GetMouseButtonDown(0))
               {

                        for (var i = 0; i < allBalls.Length; i++)
                        {
                            allBalls[i].Launch();
                        }

                        // Also resumes time if the exit dialog had paused it.
                        Time.timeScale = 1;

                        SwitchTo(GameState.Playing);


                }
                break;

		case GameState.Playing:
			
			var completed = true;
			
			for (var i = 0; i < allBlocks.Length; i++) {
                if (!allBlocks[i].BlockIsDestroyed) { 
					completed = false;
					break;
				}
			}
			
			// Searches the live scene each frame rather than the cached array, so failure means no
			// Ball object is left at all.
			if (FindObjectOfType(typeof(Ball)) == null) {
				
				// There's no Ball in Scene - The player failed :(
				SwitchTo(GameState.Failed);
			}

            // Checked after the failure test, so if the last block and last ball go in the same
            // frame, the state ends as Completed.
            if (completed)
			{
				// All blocks destroyed - The player completed the level! :)
				SwitchTo(GameState.Completed);
			}
			break;
			
		case GameState.Completed:
		case GameState.Failed:
			break;
		}
	}
	
	
	public void SwitchTo(GameState newState) {
		
		this.currentState = newState;
		
		var audioSource = GetComponent<AudioSource>();
		
		switch (currentState) {
			
		case GameState.NotStarted:
		default:
			DisplayText(GameNotStartedText);
			break;
			
		case GameState.Playing:
			// Play the "start" sound
			audioSource.PlayOneShot(StartSound);
			DisplayText(string.Empty);
			break;
			
		case GameState.Completed:
			
            // Copies the round's coin and score totals to the result panel before the coins are
            // credited.
            audioSource.PlayOneShot(StartSound);

			DisplayText(GameCompletedText);

            _objresult.SetActive(true);

            _objmain.SetActive(false);

            win_you_coin.text = coin.ToString();

            win_you_score.text = score.ToString();

            EarnCoin();


			break;
			
		case GameState.Failed:
			
                ///弹广告
                if (MobileAdsManager.main.IsInterstitialReady() && LittleGameData.Game_BreakOut_Ads_Num < 2)
				{
					LittleGameData.Game_BreakOut_Ads_Num++;
					GoogleMobileAd.OnInterstitialClosed += ShowAdsCall;

					MobileAdsManager.main.ShowInterstitialAds (string.Empty);
				}
				else
				{
					GameEnd();
				}
			break;
		}
	}


	void ShowAdsCall()
	{
		// Unsubscribing first makes the handler run once per ad shown.
		GoogleMobileAd.OnInterstitialClosed -= ShowAdsCall;
		GameEnd ();
	}

	void GameEnd()
	{
		AudioSource audioSource =GetComponent<AudioSource>();
		audioSource.PlayOneShot(FailedSound);
		DisplayText(GameFailedText);
		
		_objresult.SetActive(true);
		
		_objmain.SetActive(false);
	}

	
	/// <summary>
	/// Displays the text on the HUD
	/// </summary>
	/// <param name="text">Text</param>
	private void DisplayText(string text) {
		FeedbackText.text = text;
	}
	
	/// <summary>
	/// Restarts the scene after X seconds
	/// </summary>
	/// <param name="seconds">Seconds</param>
	private IEnumerator RestartAfter(float seconds) {
		yield return new WaitForSeconds(seconds);
		Restart();
	}

	/// <summary>
	/// Restart the Scene
	/// </summary>
	public void Restart() {
		// Reloads the active scene by name, which also resets this manager through Start.
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}


    public void ButtonIsExitGame()
    {
        // Once the result panel is showing, Escape or this button leaves the game instead of
        // asking.
        if (_objresult.activeSelf)
        {
            //直接跳转小游戏主界面
            ExitLittleGame();
        }
        else 
        {
            // In Completed or Failed without the result panel, for example while an ad is open,
            // nothing happens.
            if(currentState != GameState.Failed && currentState != GameState.Completed)
            {
                _objissure.SetActive(true);
                Time.timeScale = 0;
                
         }
        
        }
    }
    public void ButtonYes()
    {
        _objissure.SetActive(false);
        // Confirming exit ends the round as completed, so the coins collected so far are shown and
        // credited.
        SwitchTo(GameState.Completed);
    
    
    }
    public void ButtonNo()
    {
        _objissure.SetActive(false);
        // The next click outside the UI launches the balls again and sets timeScale back to 1.
        SwitchTo(GameState.NotStarted);
    
    }



    public void BackTOSelectGameScene()
    {
        ExitLittleGame();
    }



	void ExitLittleGame(){
		AddHappyValue();
		// Passes the scene name to the ad manager, which handles the move back to the small-games
		// scene.
		MobileAdsManager.main.ShowInterstitialAds ("SmallGamesScene");
	}

	void AddHappyValue()
	{
		LittleGameData.Game_Start_Time = Time.time;
	}

    void EarnCoin() 
    {
        PlayerPrefsKey.AddGameCoins(coin);
    }

}
