/*
 * Makes its object rock now and then. Start builds a ping-pong TweenRotation from -rot to +rot and
 * disables it; a repeating call later enables it, and a coroutine disables it again after two
 * tween lengths.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class LevelEffect : MonoBehaviour
{
		public Vector3 rot=new Vector3(0,0,45);
		public float minstartDuration;
		public float maxstartDuration=3;
		public float EffectDuration=2;
		private TweenRotation comp;
		public float repeatRate=4;


		void Start ()
		{
				Quaternion toRotation = Quaternion.Euler (rot);
				comp = TweenRotation.Begin(gameObject, EffectDuration, toRotation);
				comp.style = UITweener.Style.PingPong;
				Vector3 angle=new Vector3(-1*rot.x,-1*rot.y,-1*rot.z);
				comp.from=angle;
				comp.enabled = false;
				// The first run waits a random 0 to 3 seconds; with the default values the repeat
				// period is 4 + 2 * 2 = 8 s.
				InvokeRepeating ("playEffect", Random.Range (minstartDuration, maxstartDuration), repeatRate + EffectDuration * 2);
		}
		
		private void playEffect ()
		{
				comp.enabled = true;
		StartCoroutine (unActive ());
		}
		
		IEnumerator unActive ()
		{
		yield return new WaitForSeconds (EffectDuration*2);
				comp.enabled = false;
		}
}
