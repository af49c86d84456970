/*
 * Keeps the sound and music on/off flags in GameData in step with the PlayerPrefs keys SoundOn and
 * MusicOn: Awake loads them, the button handlers flip and save them, and each button's sprite is
 * swapped to match whenever a flag changes or the panel opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingManager : MonoBehaviour {

	public GameObject SettingPanel;

	//設定的面板

	public Image SoundBtn;

	public Image MusicBtn;

	//這兩個變數是聲音與音樂的圖片
	public Sprite[] SoundSprite;

	/// <summary>
	/// As with SoundSprite, index 0 shows the on state and index 1 the off state, so both arrays
	/// need at least two sprites.
	/// </summary>
	public Sprite[] MusicSprite;
	//這兩個畫面是一開始本地端有無存檔之狀態
	void Awake ()
	{
		//如果本地端有聲音存檔的話，就一開始遊戲的聲音狀態就會是存檔的時候的狀態喇！
		if(PlayerPrefs.GetInt("SoundOn", 1) == 1)
		{
			// A missing key defaults to 1, so a first launch starts with sound and music on.
			GameData.Sound_state = true;
		}
		else
		{
			GameData.Sound_state = false;
		}
		//如果本地端有音樂存檔的話，就一開始遊戲的音樂狀態就會是存檔的時候的狀態喇！
		if(PlayerPrefs.GetInt("MusicOn", 1) == 1)
		{
			GameData.Music_state = true;
		}
		else
		{
			GameData.Music_state = false;
		}
	}

	//設定按聲音與音樂按鈕之按鈕狀態
	void SetSoundState()
	{
		if (GameData.Sound_state == true) 
		{
			SoundBtn.sprite = SoundSprite [0];
		} 
		else 
		{
			SoundBtn.sprite = SoundSprite [1];
		}
	}

	void SetMusicState()
	{
		if (GameData.Music_state == true) 
		{
			MusicBtn.sprite = MusicSprite [0];
		} 
		else 
		{
			MusicBtn.sprite = MusicSprite [1];
		}
	}

	//開啟聲音按鈕
	public void SoundButton()
	{
		if (GameData.Sound_state == true) 
		{
			GameData.Sound_state = false;
			PlayerPrefs.SetInt("SoundOn", 0);
		} 
		else 
		{
			GameData.Sound_state = true;
			PlayerPrefs.SetInt("SoundOn",1);
		}

		//設定按鈕
		SetSoundState();
	}

	public void MusicButton()
	{
		if (GameData.Music_state == true) 
		{
			GameData.Music_state = false;
			PlayerPrefs.SetInt ("MusicOn", 0);
		} 
		else 
		{
			GameData.Music_state = true;
			PlayerPrefs.SetInt("MusicOn",1);
		}
		SetMusicState();

		// Runs only after Music_state and the saved key have been updated.
		Runner.SoundController.Static.ToggleBGM ();
	}

	//打開設定畫面的控制，打開時會伴隨著打開聲音與音樂的讀取之狀態
	public void ShowSettingPanel()
	{
		// The sprites are refreshed before the panel is shown, so they match the flags loaded in
		// Awake.
		SetSoundState ();
		SetMusicState ();
		SettingPanel.SetActive (true);
	}

	//關閉設定畫面
	public void CloseSettingPanel()
	{
		SettingPanel.SetActive (false);
	}

}
