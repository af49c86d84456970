/*
 * Turns a bubble into a falling body. Start moves it to G.FallLayer and makes sure it has a
 * non-kinematic Rigidbody2D with strong gravity, a random sideways push and a solid
 * CircleCollider2D. Update adds either component again if it goes missing.
 */
using UnityEngine;


public class FallEffect : MonoBehaviour
{
		public float initialVelocity = 10f;
		public float initialAngle;
		Rigidbody2D rigid;
		CircleCollider2D circle;

		void Start ()
		{
				gameObject.layer = G.FallLayer;
				rigid = gameObject.GetComponent<Rigidbody2D> ();
				if (rigid == null) {
						rigid = gameObject.AddComponent<Rigidbody2D> ();
				}
				rigid.isKinematic = false;
				rigid.gravityScale = 60;
				rigid.mass = 1f;
				rigid.freezeRotation = true;
				// The integer Range gives a horizontal speed from -500 to 499, because the max is
				// excluded, so falling bubbles scatter sideways.
				rigid.velocity += new Vector2 (UnityEngine.Random.Range (-500, 500), 0);
		
				circle = gameObject.GetComponent<CircleCollider2D> ();
				if (circle == null) {
						circle = gameObject.AddComponent<CircleCollider2D> ();
				};
				circle.isTrigger = false;
		}

		//来掉落的泡泡是否要增大碰撞体积大小
		public void SetCollidRange (float radiusTemp)
		{
				// This can run before Start, so it fetches or adds the collider itself before
				// setting the radius.
				if (circle == null) {
						circle = gameObject.GetComponent<CircleCollider2D> ();
						if (circle == null) {
								circle = gameObject.AddComponent<CircleCollider2D> ();
						}
						circle.isTrigger = false;
				}
				circle.radius = radiusTemp;	
		}

		void Update ()
		{
				if (rigid == null) {
						rigid = gameObject.AddComponent<Rigidbody2D> ();
						rigid.isKinematic = false;
						rigid.gravityScale = 60;
						rigid.freezeRotation = true;
						rigid.velocity += new Vector2 (UnityEngine.Random.Range (-500, 500), 0);
		
				}
				if (circle == null) {
						circle = gameObject.AddComponent<CircleCollider2D> ();
				}
		
		}
}
