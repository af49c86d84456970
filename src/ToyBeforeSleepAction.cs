/*
 * Toggles a toy on button clicks according to its status. From NoAction it pauses tweens, clears
 * the Scale animation flag, and follows a curved path to the target, becoming Collected. From
 * Action it returns to NoAction, moving back to its local origin and setting Scale again on
 * arrival if it moves, and hiding the light if it lights. Any other status does nothing.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class ToyBeforeSleepAction : MonoBehaviour {

	public Animator anim;
	public Transform target;

	[Header("Moving")]
	public bool isMoving;

	[Header("Light")]
	public bool isLighting;
	public GameObject LightObject;

	public ToyStatus status = ToyStatus.NoAction;


	public void OnButtonClicked(){
		switch(status){
		case ToyStatus.Action:
			status = ToyStatus.NoAction;
			if (isMoving) {
				this.transform.DOPause();
				MoveToStartPostion ();
			}
			if (isLighting) {
				LightObject.SetActive (false);
			}
			break;
		case ToyStatus.NoAction:
			this.transform.DOPause();
			status = ToyStatus.Collected;
			anim.SetBool ("Scale", false);
			MoveToTargetPostion ();
			break;
		default:
			break;
		}
	
	}

	void MoveToStartPostion(){
		this.transform.DOLocalMove (Vector3.zero, 1, false).SetSpeedBased(true).OnComplete(OnMoveComplate);
	}

	void OnMoveComplate(){
		anim.SetBool ("Scale", true);
	}

	void MoveToTargetPostion(){
		Vector3[] path = new Vector3[4];
		path [0] = this.transform.position;
		path [3] = this.target.position;
		// Control points lie a third of the way from the start, raised 0.3, and a fifth back from
		// the target, raised 0.4, forming an arc.
		path [1] = new Vector3 (path [0].x - (path [0].x - path [3].x) / 3, path [0].y + 0.3f, path [0].z - (path [0].z - path [3].z) / 3);
		path [2] = new Vector3 (path [3].x + (path [0].x - path [3].x) / 5, path [3].y + 0.4f, path [3].z + (path [0].z - path [3].z) / 5);
		this.transform.DOPath (path, 1, PathType.CatmullRom, PathMode.Full3D, 10).SetSpeedBased (true);
	}
}
