/*
 * Moves correction_obj between where it stood at Start and wherever DancePosition currently is.
 */
using UnityEngine;

public class DancePositionCorrection : MonoBehaviour
{
	public Transform DancePosition;
	public Transform correction_obj;

	private Vector3 StartPosition = Vector3.zero;
	
	// Use this for initialization
	void Start ()
	{
		// Captured once, so ChangeToStartPosition returns there after any number of dance moves.
		StartPosition = correction_obj.position;
	}

	public void ChangeToDancePosition()
	{
		correction_obj.position = DancePosition.position;
	}
	
	public void ChangeToStartPosition()
	{
		correction_obj.position = StartPosition;
	}
}
