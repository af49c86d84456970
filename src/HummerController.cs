/*
 * Handles left clicks by casting a ray up to 100 units from the main camera. If the hit object has
 * a MoleController whose Hit returns true, it speaks the mole's number, starts the strike effect
 * and adds 10 to ScoreManager.score. The strike coroutine moves this object to the target at
 * height 0, spawns a particle, shakes the camera and plays the hit sound. After 0.1 seconds it
 * moves the object forward nine units over nine frames.
 */
using UnityEngine;
using System.Collections;

public class HummerController : MonoBehaviour {
		
	public GameObject particle;
	public AudioClip hitSE;
	public TextToSpeech SpeakSet;
	private AudioSource audioSet;

	void Start() {
		audioSet = GetComponent<AudioSource>();
	}

	IEnumerator Hit(Vector3 target){
		transform.position = new Vector3(target.x, 0, target.z);

		Instantiate(particle, transform.position, Quaternion.identity);
	
		Camera.main.GetComponent<CameraController>().Shake();

		audioSet.PlayOneShot(hitSE);

		yield return new WaitForSeconds(0.1f);

		for (int i = 0; i<9; ++i){
			transform.Translate(0, 0, 1);
			yield return null;
		}
	}

	void Update() {

		// マウスクリックだった場合の処理。
		if (Input.GetMouseButtonDown(0)){
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			// もしレイがオブジェクトを当たったら。
			if (Physics.Raycast(ray, out hit, 100)){
				
				GameObject targetObj = hit.collider.gameObject;
				MoleController mole = targetObj.GetComponent<MoleController>();
				if (mole == null)
					return;
				bool isHitComplate = mole.Hit();
				int targetNumber = mole.Number;
				if(isHitComplate){
					SpeakNumber(targetNumber);
					StartCoroutine(Hit(targetObj.transform.position));
					ScoreManager.score+=10;
				}
			}
		}
	}

	void SpeakNumber(int number){
		// Numbers outside 0 to 9 fall to the default case and leave a single space as the spoken
		// word.
		string numWord = " ";
		switch (number) {
		case 0:
			numWord = "Zero";
			break;
		case 1:
			numWord = "One";
			break;
		case 2:
			numWord = "Two";
			break;
		case 3:
			numWord = "Three";
			break;
		case 4:
			numWord = "Four";
			break;
		case 5:
			numWord = "Five";
			break;
		case 6:
			numWord = "Six";
			break;
		case 7:
			numWord = "Seven";
			break;
		case 8:
			numWord = "Eight";
			break;
		case 9:
			numWord = "Nine";
			break;
		default:
			break;
		}
		SpeakSet.SpeakOutNormal(numWord, "test-utteranceId");
	}
}
