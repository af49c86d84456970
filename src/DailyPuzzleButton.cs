/*
 * Enables the daily-puzzle button once GameManager's NextDailyPuzzleAt has passed. Until then it
 * disables the button and shows a countdown. A click starts the daily puzzle and shows the game
 * screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using WordGame;

[RequireComponent(typeof(Button))]
public class DailyPuzzleButton : MonoBehaviour
{
	[SerializeField]
	private Text timeText = null;

	private Button button;

	private void Start()
	{
		button = gameObject.GetComponent<Button>();
		button.onClick.AddListener(delegate
		{
			SingletonComponent<GameManager>.Instance.StartDailyPuzzle();
			SingletonComponent<UIScreenController>.Instance.Show("game", false, true, false, Tween.TweenStyle.EaseOut, null, null);
		});
		// Calling Update once here sets the button state and countdown text at once, rather than
		// on the first frame.
		Update();
	}

	private void Update()
	{
		if (DateTime.Now >= SingletonComponent<GameManager>.Instance.NextDailyPuzzleAt)
		{
			timeText.gameObject.SetActive(false);
			button.interactable = true;
		}
		else
		{
			timeText.gameObject.SetActive(true);
			button.interactable = false;
			var timeSpan = SingletonComponent<GameManager>.Instance.NextDailyPuzzleAt - DateTime.Now;
			// Each part is padded to two digits, so 1 h 5 min 9 s shows as 01:05:09.
			// TimeSpan.Hours leaves out whole days, so a wait of 25 hours shows as 01.
			var hoursText = string.Format("{0}{1}", timeSpan.Hours < 10 ? "0" : string.Empty, timeSpan.Hours);
			var minutesText = string.Format("{0}{1}", timeSpan.Minutes < 10 ? "0" : string.Empty, timeSpan.Minutes);
			var secondsText = string.Format("{0}{1}", timeSpan.Seconds < 10 ? "0" : string.Empty, timeSpan.Seconds);
			timeText.text = string.Format("{0}:{1}:{2}", hoursText, minutesText, secondsText);
		}
	}
}
