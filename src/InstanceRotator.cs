using UnityEngine;

public class InstanceRotator : MonoBehaviour {

	Rigidbody2D body2D;
	public Vector2 torque = Vector3.zero;

	void Awake () {
		body2D = GetComponent<Rigidbody2D> ();
		// torque.x and torque.y serve as the min and max of a random spin, applied once.
		body2D.AddTorque (Random.Range (torque.x, torque.y));	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
