/*
 * Hides its own GameObject when closeAnimationPanel runs, but only while the Image cached in Start
 * is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndAnimationAction : MonoBehaviour
{
		public GameObject planbg;
		public GameObject planwin;
		public GameObject childrenAnimation;
		GameObject canvas;
		Image parentImage;

		void Start ()
		{
				parentImage = gameObject.GetComponent<Image> ();
		}

		public void closeAnimationPanel ()
		{
				if (parentImage.IsActive ()) {
						gameObject.SetActive (false);
				}
		}
}
