/*
 * When a shot bubble hits this object, it is flagged as collided, a reflected vector is stored in
 * BubbleManager.PositionOfCollider and the bomb clip plays. Other bubbles are left alone.
 */
using UnityEngine;

public class WindmillControl : MonoBehaviour
{

		GameObject control;
		BubbleManager bullManager;
		private Vector3 setPointTemp;
		public AudioClip bomb;
		public GameObject child;

		void Start ()
		{
				control = GameObject.Find ("Controller");
				bullManager = control.GetComponent<BubbleManager> ();
		}

		void OnCollisionEnter2D (Collision2D col)
		{
		
		Bubble bubble = col.gameObject.GetComponent<Bubble> ();
				if (col.gameObject == null || bubble == null)
						return;

		if (bubble.isShooter) {
			bubble.isCollision = true;
			ContactPoint2D contact = col.contacts [0];
			setPointTemp.Set (contact.point.x, contact.point.y, 0f);
			setPointTemp -= bullManager.BouncePosition;
			// The vector is the contact point minus BouncePosition, mirrored across the negated
			// contact normal.
			bullManager.PositionOfCollider = Vector2.Reflect (setPointTemp, -contact.normal);
			Singleton<AudioManager>.Instance.PlaySound (bomb);
		}
		}
}
