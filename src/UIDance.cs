/*
 * Links the dance panel's buttons to SoundControl and switches the scene's UI between normal and
 * dance mode. ShowDance starts the music, hides the other buttons and HUD, shows the panel and
 * sets the RepeatStateMachine to Stop. HideDance reverses each of these steps and returns that
 * machine to Idle. The track and pause buttons forward to SoundControl, then refresh the track
 * label or the pause sprite.
 */
using UnityEngine;

public class UIDance : MonoBehaviour
{
	public SoundControl soundcontrol;
	public GameObject dancepanel;
	public GameObject buttondance;
	public GameObject buttonclose;
	public UILabel music_name;
	public UIButton buttonpause;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void ShowDance()
	{
		soundcontrol.IsDance = true;
		soundcontrol.PlaySound();
		
		// Read after PlaySound has reset to the first track, so the label names that track.
		ChangeMuiscName();
		
		if(LivingRoomUIController.Instance)
		{
			LivingRoomUIController.Instance.HideButtons();
		}
		
		if(UIHUD.instance)
		{
			UIHUD.Hide();
		}
		
		if(dancepanel != null)
		{
			dancepanel.SetActive(true);
		}
		
		if(buttondance != null)
		{
			buttondance.SetActive(false);
		}
		
		if(buttonclose != null)
		{
			buttonclose.SetActive(true);
		}
		
		// Needs a RepeatStateMachine in the scene, because the result is used without a null
		// check.
		FindObjectOfType<RepeatStateMachine>().currentState = RepeatStateMachine.AnimalsStates.Stop;
	}
	
	public void HideDance()
	{
		soundcontrol.IsDance = false;
		soundcontrol.StopSound();
		
		if(LivingRoomUIController.Instance)
		{
			LivingRoomUIController.Instance.ShowButtons();
		}
		
		if(UIHUD.instance)
		{
			UIHUD.Show();
		}
		
		if(dancepanel != null)
		{
			dancepanel.SetActive(false);
		}
		
		if(buttondance != null)
		{
			buttondance.SetActive(true);
		}
		
		if(buttonclose != null)
		{
			buttonclose.SetActive(false);
		}
		
		FindObjectOfType<RepeatStateMachine>().currentState = RepeatStateMachine.AnimalsStates.Idle;
	}
	
	public void ButtonLeft()
	{
		soundcontrol.Left();
		
		ChangeMuiscName();
	}
	
	public void ButtonRight()
	{
		soundcontrol.Right();
		
		ChangeMuiscName();
	}
	
	public void ButtonPause()
	{
		soundcontrol.Pause();
		
		// Checked after the toggle, so a playing track sets the "Play" sprite and a paused one
		// sets "Pause".
		if(soundcontrol.GetIsPlaying())
		{
			buttonpause.normalSprite = "Play";
		}
		else
		{
			buttonpause.normalSprite = "Pause";
		}
	}
	
	public void ChangeMuiscName()
	{
		// The label is optional; without it, track changes still work.
		if(music_name != null)
		{
			
			music_name.text = soundcontrol.GetMusicName();
		}
	}
}
