/*
 * Spawns a random prefab after a random delay, at a random sideways offset from the spawner, over
 * and over until the GameManager reports the game over.
 */
using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour {

	public GameObject[] prefabs;
	public bool enable = true;
	public float delay = 2f;
	public Vector2 delayRange = new Vector2 (1f, 2f);

	public Feeding.GameManager gameManager;

	public void StartGame () {
		StopCoroutine("Generator");
		StartCoroutine("Generator");
	}

	/// <summary>
	/// Each pass waits for delay, picks the next delay from delayRange, spawns if enabled, and then
	/// starts a new pass, so the first wait uses the delay set in the inspector.
	/// </summary>
	IEnumerator Generator () {

		if (gameManager.GameIsOver) {
			StopAllCoroutines ();
			yield break;
		}

		yield return new WaitForSeconds (delay);

		ResetDelay ();

		GameObject instance = null;

		if (enable) {
			instance = Instantiate (prefabs [Random.Range (0, prefabs.Length)]);
			// Random.Range on ints excludes the upper bound, giving -8 to 7, so the offset moves
			// in quarter-unit steps from -2 to 1.75.
			instance.transform.localPosition = new Vector3 (transform.localPosition.x + Random.Range (-8, 8) / 4f , transform.localPosition.y, transform.localPosition.z);
		}

		StartCoroutine ("Generator");
	}

	void ResetDelay () {
		delay = Random.Range (delayRange.x, delayRange.y);
	}
}
