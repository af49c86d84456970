/*
 * Animates a popped number label. It plays a DOTween path, grows the object to scale 2 and then
 * shrinks it to 0.3. When that ends, it updates the shooter count text on the BubbleManager of the
 * "Controller" object and destroys itself.
 */
using UnityEngine;
using DG.Tweening;

public class EditPopNumber : MonoBehaviour
{

		public DOTweenPath myTween;
		GameObject control;
		BubbleManager bullmanager;
		Vector3 setVec;
		float time;
		public UILabel label;

		void Start ()
		{
				control = GameObject.Find ("Controller");
				bullmanager=control.GetComponent<BubbleManager>();
				itweenMoveToLeft ();
		}

		void itweenMoveToLeft ()
		{
				// A label reading 3 gets a 1 second run and any other number gets 0.8; text that
				// is not an integer makes int.Parse throw.
				if (int.Parse (gameObject.GetComponent<UILabel> ().text) == 3) {
						time = 1;
				} else {
						time = 0.8f;
				}
				
				myTween.duration = time;
				myTween.DOPlay ();
				
				setVec.Set (2f, 2f, 2f);
				gameObject.transform.DOScale(setVec,0.6f).SetEase(Ease.InOutSine).OnComplete(scaleComplete);
		}

		void scaleComplete ()
		{
				setVec.Set (0.3f, 0.3f, 0.3f);
				// The shrink takes whatever is left after the 0.6 s grow, for example 1 - 0.6 =
				// 0.4 s, so the scaling ends together with the path.
				gameObject.transform.DOScale(setVec,time-0.6f).SetEase(Ease.InOutSine).OnComplete(complete);
		
		}

		void complete()
		{
		if (int.Parse (label.text) == 3 && CommonDataBubble.current_bull_number == 3) {
			if (bullmanager._shooter == null) {
				bullmanager.LoadShooterBubble ();
				} else if (bullmanager._next == null) {
					bullmanager._next = bullmanager.GetOneBubbleAtPosition (bullmanager.GetNextPosition (), Bubble.Type.None);
							}
				}

				bullmanager.ShootBallNumber.text = CommonDataBubble.current_bull_number.ToString ();
				Destroy (gameObject);
		}
}
