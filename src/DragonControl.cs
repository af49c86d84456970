/*
 * Moves the player dragon sideways toward the mouse or touch while the button is held and eases it
 * to a stop on release, keeping it within 2.2 units of the centre. Only StartGame fetches the
 * Rigidbody2D, and it sets canPlay half a second later, so movement waits on StartGame. Eating
 * fruit or a time item reports to the GameManager and briefly enlarges the sprite. A bomb calls
 * GameOver, which lets the dragon fall and makes the manager end the round four seconds later.
 */
using UnityEngine;
using System.Collections;

public class DragonControl : MonoBehaviour {

	public Feeding.GameManager gameManager;
	Rigidbody2D body2d;
	Vector3 scaleBase;
	public float speedMax = 10f;

	public AudioClip[] sndDragonEat;
	public AudioClip sndBomb;

	public bool canPlay;

	float spriteWidthHalf = 2.2f;

	public void StartGame () {
		body2d = GetComponent<Rigidbody2D> ();
		body2d.velocity = new Vector2 (3f, 0f);
		scaleBase = transform.localScale;
		Invoke ("CanPlay", 0.5f);
	}

	// Update is called once per frame
	void Update () {

		MoveByMouse ();

		// Once the dragon has fallen below y = -10 after GameOver, the camera shakes and the
		// dragon is removed.
		if (transform.localPosition.y < -10f) {
			Camera.main.gameObject.GetComponent<CameraController> ().Shake ();
			Destroy (gameObject);
		}
	}

	void CanPlay () {
		canPlay = true;
	}

	void MoveByMouse () {
		if (canPlay) {
			if (Input.GetMouseButton (0)) {

				// Velocity is ten times the x gap to the pointer. A pointer 0.5 units to the right
				// gives 5, while a 3-unit gap gives 30, which the next check cuts to speedMax.
				body2d.velocity = new Vector2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x - transform.localPosition.x , 0f) * 10f;

				if (Mathf.Abs (body2d.velocity.x) > speedMax) {
					body2d.velocity = new Vector2 (Mathf.Sign (body2d.velocity.x) * speedMax , 0f);
				}
			} else {
				// With no input, the speed drops by 10% each frame.
				body2d.velocity = new Vector2( body2d.velocity.x * 0.9f , 0f);
			}

			// Only the side the dragon is moving toward is checked, so a dragon held at an edge
			// can still move back in.
			if (body2d.velocity.x < 0f) 
			{
				if (transform.localPosition.x < -spriteWidthHalf) 
				{
					body2d.velocity = Vector2.zero;
					transform.localPosition = new Vector3 (-spriteWidthHalf, transform.localPosition.y, transform.localPosition.z);			
				}
			} 
			else if (body2d.velocity.x > 0f) 
			{
				if (transform.localPosition.x > spriteWidthHalf) 
				{
					body2d.velocity = Vector2.zero;
					transform.localPosition = new Vector3 (spriteWidthHalf, transform.localPosition.y, transform.localPosition.z);
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col) {

			// Fruit is eaten even before canPlay is set, but bombs and time items are ignored
			// until then.
			if (col.name.Contains ("Fruit")) {

				gameManager.ScoreUp (col.gameObject);
				Destroy (col.gameObject);
				StartCoroutine (GFXInflate());
				gameManager.SoundPlay (gameObject, sndDragonEat [Random.Range (0, sndDragonEat.Length)]);

			} else if (col.name.Contains ("Bomb") && canPlay) {

				col.gameObject.GetComponent<Bomb> ().Explod ();
				GameOver ();
				// This replaces the fall velocity GameOver has just set, so a bomb drops the
				// dragon faster than a timeout does.
				body2d.velocity = new Vector2 (0.1f, -2.5f);
				gameManager.SoundPlay (gameObject, sndBomb);
				gameManager.DragonFallMusic ();

			} else if (col.name.Contains ("TimeAddItem") && canPlay) {

				gameManager.TimeAddUp (col.gameObject);
				Destroy (col.gameObject);
				StartCoroutine (GFXInflate ());
			}
	}

	IEnumerator GFXInflate () {
		transform.localScale = scaleBase * 1.05f;
		yield return new WaitForSeconds (0.2f);
		transform.localScale = scaleBase;	
	}

	public void GameOver () {
		canPlay = false;
		body2d.isKinematic = false;
		body2d.velocity = new Vector2 (0.1f, -1.5f);
		body2d.AddTorque (-40f);
		gameManager.Invoke ("GameOver", 4f);
	}
}
