/*
 * Adds the stored high score to the end of the label's existing text. If debug mode is off, it
 * clears the debug Text and removes that component.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainManager : MonoBehaviour {

	public bool debugModeEnable;
	public Text debugConsoleText;
	public Text highScoreText;

	void Start () {
		// With no default given, GetInt returns 0 when no score has been stored.
		int highScore = PlayerPrefs.GetInt ("highScore");

		highScoreText.text = highScoreText.text + highScore.ToString ();

		if (debugModeEnable == true) {
			debugConsoleText.text = "console: debug mode -";
		} else {
			debugConsoleText.text = string.Empty;
			Destroy (debugConsoleText);
		}
	}
}
