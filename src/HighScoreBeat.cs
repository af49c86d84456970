/*
 * Holds the high-score banner still for timeOut seconds, then adds speed to its position every
 * frame.
 */
using UnityEngine;

public class HighScoreBeat : MonoBehaviour {

	public float timeOut = 3f;
	public Vector3 speed = new Vector3(0f, 2f, 0f);
	bool canMove = false;

	void Start () {
		Invoke ("MoveOut", timeOut);	
	}

	void MoveOut () {
		canMove = true;
	}

	// Update is called once per frame
	void Update () {
		if (canMove) {
			transform.localPosition += speed;
		}
	}
}
