/*
 * Handles 2D collisions with an obstacle. A shot bubble is flagged as collided, BubbleManager gets
 * a reflected vector and the bomb clip plays. A grid bubble of type BlueA through RedA is removed
 * from the grid instead, and an unlink check follows.
 */
using UnityEngine;

public class ShcemeCollider : MonoBehaviour
{
		GameObject control;
		BubbleManager bullManager;
		private Vector3 setPointTemp = new Vector3 (0f, 0f, 0f);
		public AudioClip bomb;

		void Start ()
		{
				control = GameObject.Find ("Controller");
				bullManager = control.GetComponent<BubbleManager> ();
		}

		void OnCollisionEnter2D(Collision2D col)
		{
				Bubble bubble = col.gameObject.GetComponent<Bubble> ();
						if(col.gameObject==null || bubble==null)
								return;
		
		if (bubble.isShooter) {
			bubble.isCollision = true;
			ContactPoint2D contact = col.contacts [0];
			setPointTemp.Set (contact.point.x, contact.point.y, 0f);
			setPointTemp -= bullManager.BouncePosition;
			// The contact point, taken relative to BouncePosition, is reflected across the negated
			// contact normal.
			bullManager.PositionOfCollider = Vector2.Reflect (setPointTemp, -contact.normal);
			Singleton<AudioManager>.Instance.PlaySound (	bomb);
				
		} else {
			if (bubble.type >= Bubble.Type.BlueA && bubble.type <= Bubble.Type.RedA) {
				bubble.BeginRemove(0.01f,bullManager.boom0);
				bullManager._grid.Remove(bubble.row,bubble.col);
				bullManager.OnUnlink();
			}
		}
		}
}
