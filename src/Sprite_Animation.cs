/*
 * Links the shooter character to BubbleManager. The left, middle and right methods fire and play
 * their own clip. Shoot_begin blocks them for one second, then loads a new shooter. Win and fail
 * hide the five-shot effect and play their clip, and Shoot_Five only plays the win clip.
 */
using UnityEngine;

public class Sprite_Animation : MonoBehaviour
{

		//操作按下去猴子动作期间，不能有其他操作

		public bool _begin;
		public AudioClip clip_idle1;
		public AudioClip clip_left;
		public AudioClip clip_middle;
		public AudioClip clip_right;
		public AudioClip clip_win;
		public AudioClip clip_faild;

		GameObject controller;
		BubbleManager bullemanage;
		SpriteRenderer thisRenderer;

		void Start ()
		{
				controller = GameObject.Find ("Controller");
				bullemanage = controller.GetComponent<BubbleManager> ();
		}

		/// <summary>
		/// Invoke runs this one second after Shoot_begin. Clearing _begin lets the shoot methods
		/// work again, and ball_is_fire is cleared after the new shooter loads.
		/// </summary>
		void SHOOT_AIN_BEGIN ()
		{
				_begin = false;
				bullemanage.LoadShooterBubble ();
				bullemanage.ball_is_fire = false;
		}

		public void Shoot_left ()
		{
				// While _begin is set, the shot is ignored, so nothing can fire during the one
				// second reload.
				if (_begin) {
						return;
				}
				bullemanage.StartFire ();
				bullemanage.ball_is_fire = false;
				Singleton<AudioManager>.Instance.PlaySound (	clip_left);
		}

		public void Shoot_middle ()
		{
				if (_begin) {
						return;
				}
				bullemanage.StartFire ();
				bullemanage.ball_is_fire = false;
				Singleton<AudioManager>.Instance.PlaySound (	clip_middle);
		}

		public void Shoot_right ()
		{
				if (_begin) {
						return;
				}
				bullemanage.StartFire ();
				bullemanage.ball_is_fire = false;
				Singleton<AudioManager>.Instance.PlaySound (	clip_right);
		}

		public void Shoot_Five ()
		{
				Singleton<AudioManager>.Instance.PlaySound (	clip_win);
		}

		public void Shoot_begin ()
		{
				_begin = true;
				Invoke ("SHOOT_AIN_BEGIN", 1);
		}

		public void Shoot_win ()
		{
				bullemanage.fiveshooteffect.SetActive (false);
				Singleton<AudioManager>.Instance.PlaySound (	clip_win);
		}

		public void Shoot_faild ()
		{
				bullemanage.fiveshooteffect.SetActive (false);
				Singleton<AudioManager>.Instance.PlaySound (	clip_faild);
		}
}
