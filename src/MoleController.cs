/*
 * Moves a mole between two local heights on an endless timer and tells a caller whether a hit
 * landed while it was up. Hit lowers a raised mole at once, but the timer keeps its own rhythm.
 */
using UnityEngine;
using System.Collections;

public class MoleController : MonoBehaviour {

	public int Number;
	public float upY = 0.5f;
	public float downY = -0.5f;
	public float upTime = 1.5f;
	public Vector2 downTimeRange = new Vector2(1f, 4f);

	private bool isUp = false;

	void Start() {
		SetUp(false);
		StartCoroutine(PopUp());
	}

	// Stays down for a random while, then up for upTime, over and over.
	IEnumerator PopUp(){
		while (true) {
			yield return new WaitForSeconds(Random.Range(downTimeRange.x, downTimeRange.y));
			SetUp(true);
			yield return new WaitForSeconds(upTime);
			SetUp(false);
		}
	}

	void SetUp(bool up) {
		isUp = up;
		transform.localPosition = new Vector3(transform.localPosition.x, up ? upY : downY, transform.localPosition.z);
	}

	public bool Hit() {
		if (!isUp) {
			return false;
		}
		SetUp(false);
		return true;
	}
}
