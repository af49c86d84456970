/*
 * Drives a pet that sometimes hands out an extra bubble. GiveBubble plays a sound, sets the
 * animator to ani_tag 1 for half a second and spawns an active copy of numberChick. playPartical
 * spawns a particle that lasts one second and moves the pet along a path after a 1.2 s delay.
 */
using UnityEngine;
using DG.Tweening;

public class PetChickControl : MonoBehaviour
{
		public AudioClip clip1;
		public AudioClip clip2;
		public Animator anima;
		public GameObject numberChick;
		public GameObject prefabPar;
		public Vector3 [] path;

		public void GiveBubble ()
		{
		// Random.Range(0, 3) returns 0, 1 or 2, so this succeeds one time in three; the nested 0
		// or 1 roll picks the clip.
		if (Random.Range(0, 3) == 2) {
			if (Random.Range (0, 2) == 0) {
				Singleton<AudioManager>.Instance.PlaySound (	clip2);
			} else {
				Singleton<AudioManager>.Instance.PlaySound (	clip1);
			}
		
			anima.SetInteger ("ani_tag", 1);
			Invoke ("changeAni", 0.5f);
		
			GameObject newBubbleNumber = Instantiate (numberChick);
			newBubbleNumber.SetActive (true);
		}

		}

		void changeAni ()
		{
				anima.SetInteger ("ani_tag", 0);
		}

		public void playPartical ()
		{
				GameObject par = Instantiate (prefabPar, transform.position, Quaternion.identity);
				Destroy (par, 1);  
		transform.DOPath (path, 0.8f, PathType.CatmullRom, PathMode.Ignore, 8).SetDelay (1.2f).SetAutoKill (true);

		}
}
