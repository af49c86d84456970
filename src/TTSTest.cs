/*
 * Finds a TextToSpeech in the scene on Start and speaks a test phrase when this object is clicked.
 */
using UnityEngine;

public class TTSTest : MonoBehaviour {

	// Use this for initialization
	private TextToSpeech tts ;
	void Start () {
		tts=GameObject.FindObjectOfType<TextToSpeech> ();
	}
	
	void OnMouseDown () {
		Debug.Log ("----------");
		tts.SpeakOut ("Hello","test-utteranceId");
	} 

 
}
