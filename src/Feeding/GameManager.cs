/*
 * Runs one feeding round: the menu, help and pause panels, a countdown, scoring with combos, and
 * the stored high score. StartGame starts TimeTick, which lowers time once a second while the
 * dragon can play. When time reaches zero, TimeTick calls DragonControl.GameOver, and that method
 * later invokes GameOver here, which shows the lose panel after an interstitial ad if one is
 * ready. DragonControl calls ScoreUp and TimeAddUp when it touches items. Score and time go back
 * to their start values only when the scene is reloaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Feeding
{
	public class GameManager : MonoBehaviour
	{
		public GameObject dragon;
		public GameObject musicPlayer;

		public GameObject Panel_Menu;
		public GameObject Panel_Help;
		public GameObject Panel_HighScore;
		public GameObject Panel_Pause;
		public GameObject Panel_Lose;

		public Canvas canvas;
		public Text scoreText;
		public Text comboText;
		public Text timeText;
		public Text HighScoreText;

		/// <summary>
		/// Sprite name of the fruit eaten last; eating the same sprite again raises the combo.
		/// </summary>
		string formerFruit;
		int combo = 1;
		/// <summary>
		/// Seconds left in the round; Start shows this value before the countdown begins.
		/// </summary>
		public int time = 45;

		public GameObject timeAddUpPrefab;
		public GameObject scoreUpPrefab;
		public GameObject highScoreBeatPrefeb;
		public GameObject gameOverTimesUpPrefab;

		int score = 0;
		int highScore = 0;
		bool highScoreBeat = false;

		public AudioSource AudioSet;
		public AudioClip sndTimeTick;
		public AudioClip sndTimeAlarm;
		public AudioClip musicDragonFall;
		public AudioClip musicLoose;
		public AudioClip ButtonClick;

		public bool GameIsOver = false;

		public void StartGame () {
			PlaySound (ButtonClick);
			Time.timeScale = 1f;
			Panel_Menu.SetActive (false);
			// Stopping the countdown by name first means a second call to StartGame does not leave
			// two countdowns running.
			StopCoroutine ("TimeTick");
			StartCoroutine ("TimeTick", 1f);
		}

		// Use this for initialization
		void Start () {

			// A stored record of 0, or no record at all, counts as already beaten, so a first game
			// never shows the high-score banner.
			if (PlayerPrefs.HasKey ("highScore") == false) {
				PlayerPrefs.SetInt ("highScore", 0);			
			}

			highScore = PlayerPrefs.GetInt ("highScore", 0);
			highScoreBeat = false;
			if (highScore == 0) {
				highScoreBeat = true;
			}

			formerFruit = string.Empty;
			timeText.text = time.ToString ();

		}

		// Update is called once per frame
		void Update () {
			// Escape closes the open panel. From the menu it leaves the scene, from help or high
			// score it returns to the menu, from pause or lose it reloads the scene, and during
			// play it pauses.
			if (Input.GetKeyDown (KeyCode.Escape)) {
				
				if (Panel_Menu.activeSelf == true) {
					Exit ();
				} else if (Panel_Help.activeSelf == true) {
					HideHelpPanel ();
				} else if (Panel_HighScore.activeSelf == true) {
					HideHighScorePanel ();
				} else if (Panel_Pause.activeSelf == true) {
					Again ();
				} else if (Panel_Lose.activeSelf == true) {
					Again ();
				} else {
					ShowPause ();	
				}

			
			}
		}

		/// <summary>
		/// Each run waits one second and then starts a new copy of itself, so it keeps running
		/// after zero. It only lowers time while time is above 0 and the dragon can play.
		/// </summary>
		IEnumerator TimeTick ()
		{
			yield return new WaitForSeconds (1f);

			if (dragon != null && dragon.GetComponent<DragonControl> ().canPlay && time > 0) {

				time--;

				// The tick plays from 9 down to 0; at 0 the alarm then replaces the clip on the
				// same AudioSource.
				if (time < 10) {
					SoundPlay (this.gameObject, sndTimeTick);
				}

				if (time <= 0) {
					SoundPlay (this.gameObject, sndTimeAlarm);
					dragon.GetComponent<DragonControl> ().GameOver ();
					GameObject timesUp = Instantiate (gameOverTimesUpPrefab);
					timesUp.transform.localPosition = new Vector3 (0.05703874f, 2.372236f, 0f);
				}
			}

			SetTimeText ();

			StartCoroutine ("TimeTick", 1f);
		}

		void SetTimeText () {
			// Picks one color for 10 seconds or more, another for 3 to 9, and a third for 2 or
			// fewer.
			string colorHex = (time >= 10) ? "#FFFFFFFF" : ((time > 2) ? "#FFFF00FF" : "#FF3000FF");
			timeText.text = "<color=" + colorHex + ">" + time.ToString () + "</color>";
		}

		public void ScoreUp (GameObject obj) {

			// Combo counts eats of the same sprite in a row. Three of one fruit add 1, 2 and 3,
			// for 6 points; a different fruit resets the combo to 1.
			if (obj.GetComponent<SpriteRenderer> ().sprite.name == formerFruit) {
				combo += 1;
			} else {
				combo = 1;		
			}

			formerFruit = obj.GetComponent<SpriteRenderer> ().sprite.name;

			string colorHex = Fruit.GetColorHex (obj.GetComponent<SpriteRenderer> ().sprite);

			comboText.text = "<color=" + colorHex + ">" + "X" + combo.ToString () + "</color>";
			score += combo;
			scoreText.text = score.ToString ();

			GameObject g = Instantiate (scoreUpPrefab);
			g.transform.SetParent (canvas.transform);

			// Converts the dragon's world position to screen pixels, then divides by the canvas
			// scale factor so the popup appears over the dragon in canvas units.
			g.GetComponent<RectTransform> ().anchoredPosition = Camera.main.WorldToScreenPoint (dragon.transform.localPosition) / canvas.scaleFactor;
			g.GetComponent<Text> ().text = "+" + combo.ToString ();
			g.GetComponent<ScoreUp> ().SetColorHex (colorHex);

			// SetParent keeps the world scale by default, so the local scale is set back to 1
			// after parenting.
			g.transform.localScale = new Vector3 (1f, 1f, 1f);

			// The record is saved on every gain above it, but the banner shows at most once per
			// scene load.
			if (score > highScore) {
				highScore = score;
				PlayerPrefs.SetInt ("highScore", highScore);

				if (!highScoreBeat) {
					GameObject hsb = Instantiate (highScoreBeatPrefeb);
					hsb.transform.localPosition = new Vector3 (0.13f, -4.4f, 0f);
					SoundPlay (hsb);
					highScoreBeat = true;
				}
			}
		}

		public void TimeAddUp (GameObject obj) {

			// Each time item adds three seconds and restarts the countdown, so a full second
			// passes before the next decrement.
			time += 3;

			GameObject g = Instantiate (timeAddUpPrefab);
			g.transform.SetParent (canvas.transform);
			g.GetComponent<RectTransform> ().anchoredPosition = Camera.main.WorldToScreenPoint (dragon.transform.localPosition) / canvas.scaleFactor;

			g.transform.localScale = new Vector3 (1f, 1f, 1f);

			SoundPlay (g);
			SetTimeText ();

			StopCoroutine ("TimeTick");
			StartCoroutine ("TimeTick", 1f);
		}

		public void GameOver () {
			// When an interstitial ad is ready, the lose panel waits until it closes. The handler
			// removes itself from the event, so it runs only once per subscription.
			if (MobileAdsManager.main.IsInterstitialReady ()) {
				GoogleMobileAd.OnInterstitialClosed += GameOverAdsCall;
				MobileAdsManager.main.ShowInterstitialAds (string.Empty);
			} else {
				GameOverCall ();
			}
		}

		void GameOverAdsCall () {
			GoogleMobileAd.OnInterstitialClosed -= GameOverAdsCall;
			GameOverCall ();
		}

		void GameOverCall () {
			Panel_Lose.SetActive (true);
			GameIsOver = true;
		}

		/// <summary>
		/// Both overloads do nothing when AudioManager.canPlay returns false. This one puts snd on
		/// obj's own AudioSource and plays it, replacing any clip that source was playing.
		/// </summary>
		public void SoundPlay (GameObject obj, AudioClip snd) {
			if (AudioManager.canPlay ()) {
				obj.GetComponent<AudioSource> ().clip = snd;
				obj.GetComponent<AudioSource> ().Play ();
			}
		}


		/// <summary>
		/// Plays again the clip already set on obj's AudioSource.
		/// </summary>
		public void SoundPlay (GameObject obj) {
			if (AudioManager.canPlay ()) {
				obj.GetComponent<AudioSource> ().Play ();
			}
		}

		public void DragonFallMusic ()
		{
			// Turns looping off so the fall tune, which replaces the music clip, plays only once.
			musicPlayer.GetComponent<AudioSource> ().loop = false;
			SoundPlay (musicPlayer, musicDragonFall);
		}

		public void ShowHelpPanel () {
			PlaySound (ButtonClick);
			Panel_Menu.SetActive (false);
			Panel_Help.SetActive (true);
		}

		public void HideHelpPanel () {
			PlaySound (ButtonClick);
			Panel_Menu.SetActive (true);
			Panel_Help.SetActive (false);
		}

		public void ShowHighScorePanel () {
			PlaySound (ButtonClick);
			Panel_Menu.SetActive (false);
			HighScoreText.text = PlayerPrefs.GetInt ("highScore", 0).ToString ();
			Panel_HighScore.SetActive (true);
		}

		public void HideHighScorePanel () {
			PlaySound (ButtonClick);
			Panel_Menu.SetActive (true);
			Panel_HighScore.SetActive (false);
		}

		/// <summary>
		/// Uses the same pattern as GameOver: the pause panel waits for a ready ad to close first.
		/// </summary>
		public void ShowPause () {
			if (MobileAdsManager.main.IsInterstitialReady ()) {
				GoogleMobileAd.OnInterstitialClosed += PauseAdsCall;
				MobileAdsManager.main.ShowInterstitialAds (string.Empty);
			} else {
				PauseCall ();
			}
		}

		void PauseAdsCall () {
			GoogleMobileAd.OnInterstitialClosed -= PauseAdsCall;
			PauseCall ();
		}

		void PauseCall () {
			PlaySound (ButtonClick);
			// A timeScale of 0 freezes physics and the WaitForSeconds waits. HidePause, StartGame,
			// Again and Exit set it back to 1.
			Time.timeScale = 0f;
			Panel_Pause.SetActive (true);
		}

		public void HidePause () {
			PlaySound (ButtonClick);
			Time.timeScale = 1f;
			Panel_Pause.SetActive (false);
		}

		/// <summary>
		/// Reloading the active scene resets every field here, including score, time and combo.
		/// </summary>
		public void Again () {
			PlaySound (ButtonClick);
			Time.timeScale = 1f;
			SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
		}

		/// <summary>
		/// Shows the menu again without reloading the scene, so score and time keep their current
		/// values.
		/// </summary>
		public void LoseBack () {
			PlaySound (ButtonClick);
			Panel_Lose.SetActive (false);
			Panel_Menu.SetActive (true);
		}

		public void PauseBack () {
			PlaySound (ButtonClick);
			Panel_Pause.SetActive (false);
			Panel_Menu.SetActive (true);
		}

		public void Exit () {
			PlaySound (ButtonClick);
			// timeScale is global and persists after a scene load, so a paused value of 0 would
			// otherwise carry into the next scene.
			Time.timeScale = 1f;
			SceneManager.LoadScene ("SmallGamesScene");
		}

		/// <summary>
		/// Button clicks go straight to AudioSet, without the AudioManager.canPlay check that the
		/// SoundPlay overloads make.
		/// </summary>
		void PlaySound (AudioClip clip) {
			AudioSet.PlayOneShot (clip);
		}
	}
}
