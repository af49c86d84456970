/*
 * Shakes the camera by bobbing it vertically through one sine cycle around its starting position,
 * one step per frame.
 */
using UnityEngine;
using System.Collections;

public class CameraController : MonoBehaviour {

	private Vector3 defaultPos;
	private const float MAGNITUDE = 0.4f;

	public void Shake() {
		StartCoroutine( _Shake() );
	}

	IEnumerator _Shake() {
		// Seven steps from 0 to 360 degrees end at sin 0, back at rest.
		for ( int i = 0; i <= 360; i += 60 ){
            transform.position = new Vector3(defaultPos.x, defaultPos.y+MAGNITUDE*Mathf.Sin(i* Mathf.Deg2Rad), defaultPos.z);
			yield return null;
		}
	}

	void Start() {
		defaultPos = transform.position;
	}
}
