/*
 * Moves the player six units right of its start when clicked and raises the static StartReadWord
 * event. A second click after it arrives puts it back. playerState is 0 at the start, 1 while
 * moving and 2 after arriving, and isCanNextWord is false only while moving.
 */
using UnityEngine;
using DG.Tweening;

public class StudyEnglishPlayer : MonoBehaviour
{
	public Animator anim;
	private int playerState = 0;
	private Vector3 InitPos;

	public GameObject player;
	public GameObject huaban;
	public GameObject car;

	public GameObject handObj;

	public delegate void playerDelegate();
	public static event playerDelegate StartReadWord;

	private float speed = 3;

	void Awake()
	{
		InitPos = transform.position;
	}

	void OnMouseDown()
	{
		if (playerState == 0)
		{
			// Run and Idle triggers are used only below 3.5. With SetPlayerSpeed's factor of 10,
			// that means slow (3.3) but not middle (5) or fast (7).
			if (speed < 3.5f)
			{
				anim.SetTrigger("Run");
			}
			playerState = 1;
			Debug.Log("speed = " + speed);

			// SetSpeedBased treats speed as units per second, so 6 units at 3.3 take about 1.8
			// seconds.
			transform.DOMove(InitPos + Vector3.right * 6, speed).SetSpeedBased().OnComplete(MoveRightEnd);
			StartReadWord();
			handObj.SetActive(false);
		}
		else if (playerState == 2)
		{
			ResetPlayer();
		}
	}

	void MoveRightEnd()
	{
		playerState = 2;
		if (speed < 3.5f)
		{
			anim.SetTrigger("Idle");
		}
	}

	public void ResetPlayer()
	{
		transform.position = InitPos;
		playerState = 0;
		handObj.SetActive(true);
	}

	public bool isCanNextWord()
	{
		return playerState == 1 ? false : true;
	}

	public void SetPlayerSpeed(float value, ReadSpeed state, bool isRead = true)
	{
		// Beyond speed, the state also picks which of the player, board and car objects is shown.
		speed = value * 10;
		if (state == ReadSpeed.slow)
		{
			player.SetActive(true);
			huaban.SetActive(false);
			car.SetActive(false);
			player.transform.localPosition = Vector3.zero;
		}
		else if (state == ReadSpeed.middle)
		{
			player.SetActive(true);
			huaban.SetActive(true);
			car.SetActive(false);
			player.transform.localPosition = Vector3.up * 0.25f;
		}
		else
		{
			player.SetActive(false);
			huaban.SetActive(false);
			car.SetActive(true);
			player.transform.localPosition = Vector3.zero;
		}
		if (isRead)
			Invoke("OnMouseDown", 1);
	}

	public void PlayerMove()
	{
		if (playerState == 0)
		{
			if (speed < 3.5f)
			{
				anim.SetTrigger("Run");
			}
			playerState = 1;
			Debug.Log("speed = " + speed);
			handObj.SetActive(false);
			transform.DOMove(InitPos + Vector3.right * 6, speed).SetSpeedBased().OnComplete(AutoMoveRightEnd);
		}
		else if (playerState == 2)
		{
			ResetPlayer();
		}
	}

	/// <summary>
	/// Unlike MoveRightEnd, this never sets state 2. The player stays in state 1 until ResetPlayer
	/// runs one second later.
	/// </summary>
	void AutoMoveRightEnd()
	{
		anim.SetTrigger("Idle");
		Invoke("ResetPlayer", 1f);
	}
}
