/*
 * setNumber adds one bubble to the shared shooter count, updates the count label on the
 * Controller's BubbleManager and destroys this object after 0.1 s.
 */
using UnityEngine;

public class NumberChick : MonoBehaviour
{
		GameObject control;
		BubbleManager bullmanager;
		void Start ()
		{
				control = GameObject.Find ("Controller");
				bullmanager=control.GetComponent<BubbleManager>();
				
		}
		
		public void setNumber ()
		{
				CommonDataBubble.current_bull_number++;
		// Only on the step up to 1 does it fill an empty shooter slot, or else an empty next slot.
		if (CommonDataBubble.current_bull_number == 1) {
			if (bullmanager._shooter == null) {
				bullmanager.LoadShooterBubble ();
					} else if (bullmanager._next == null) {
					bullmanager._next = bullmanager.GetOneBubbleAtPosition (bullmanager.GetNextPosition (), Bubble.Type.None);
							}
				}
				bullmanager.ShootBallNumber.text = CommonDataBubble.current_bull_number.ToString ();
				Destroy (gameObject, 0.1f);
		}
}
