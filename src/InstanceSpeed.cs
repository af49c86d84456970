/*
 * Sets the body's velocity to speed on every physics step, so gravity and collisions never change
 * its motion.
 */
using UnityEngine;

public class InstanceSpeed : MonoBehaviour {

	Rigidbody2D body2d;
	public Vector2 speed = Vector2.zero;

	void Awake () {
		body2d = GetComponent<Rigidbody2D> ();
	}

	void FixedUpdate () {
		body2d.velocity = speed;
	}
}
