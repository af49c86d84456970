/*
 * Plays one of several AudioSources as dance music and drives the named target's Animator from
 * Koreographer events. PlaySound swaps in the dance controller and starts the selected track. Left
 * and Right cycle tracks, Pause toggles both audio and animator speed, and StopSound restores the
 * saved controller and speed. Each AudioSource at index i is paired with the Koreography at index
 * i when timings are reset.
 */
using UnityEngine;
using SonicBloom.Koreo;
using RootMotion.FinalIK;

public class SoundControl : MonoBehaviour
{
	public string targetName;
	private Animator playeranimator;
	private int current_tag = 0;
	public AudioSource[] koreographer;
	public bool IsDance = false;
	public RuntimeAnimatorController animatorcontroller;
	private RuntimeAnimatorController lastanimatorcontroller;
	
	public FullBodyBipedIK FullIKSet;
	// The animator's normal speed until the first dance move remembers its own.
	private float ani_speed = 1.0f;

	// Use this for initialization
	void Start ()
	{
		// Needs an active object named targetName with an Animator, because every later method
		// uses playeranimator.
		playeranimator = GameObject.Find(targetName).GetComponent<Animator>();
		
		// A PlayDanceAnimation event from a playing track fires the Animator trigger named by the
		// event's text.
		Koreographer.Instance.RegisterForEvents("PlayDanceAnimation", PlayDaceAnimation);
		
		// Every track starts stopped and rewound, so nothing plays until PlaySound.
		for(int i = 0 ; i < koreographer.Length ; i++)
		{
			koreographer[i].Stop();
			Koreographer.Instance.GetKoreographyAtIndex(i).ResetTimings();
		}
		
		current_tag = 0;
		IsDance = false;
	}
	
	public void PlaySound()
	{
		if(FullIKSet)
		{
			FullIKSet.enabled = false;
		}
		
		// Saved so StopSound can restore it; a second PlaySound without StopSound keeps the one
		// saved before the dance.
		if(playeranimator.runtimeAnimatorController != animatorcontroller)
			lastanimatorcontroller = playeranimator.runtimeAnimatorController;
		playeranimator.runtimeAnimatorController = animatorcontroller;
		
		// Each dance begins on the first track.
		current_tag = 0;
		
		SetAudioClip();
	}
	
	public void StopSound()
	{
		if(FullIKSet)
		{
			FullIKSet.enabled = true;
		}
		
		for(int i = 0 ; i < koreographer.Length ; i++)
		{
			koreographer[i].Stop();
			Koreographer.Instance.GetKoreographyAtIndex(i).ResetTimings();
		}
		// Restores the controller saved by PlaySound and the remembered speed, which undoes a zero
		// speed left by Pause.
		playeranimator.runtimeAnimatorController = lastanimatorcontroller;
		playeranimator.speed = ani_speed;
	}
	
	public void SetAudioClip()
	{
		for(int i = 0 ; i < koreographer.Length ; i++)
		{
			koreographer[i].Stop();
			Koreographer.Instance.GetKoreographyAtIndex(i).ResetTimings();
		}
		// Stopping all tracks first ensures only the selected one plays.
		koreographer[current_tag].Play();
	}
	
	public void Left()
	{
		current_tag--;
		
		if(current_tag < 0)
		{
			// Wraps backward. With 3 tracks, Left from 0 selects 2.
			current_tag = koreographer.Length -1;
		}
		
		SetAudioClip();
	}
	
	public void Right()
	{
		current_tag++;
		
		if(current_tag > koreographer.Length -1)
		{
			// Wraps forward. With 3 tracks, Right from 2 selects 0.
			current_tag = 0;
		}
		
		SetAudioClip();
	}
	
	public void Pause()
	{
		if(koreographer[current_tag].isPlaying)
		{
			koreographer[current_tag].Pause();
			
			// Freezing the animator keeps the dance in step with the paused music.
			playeranimator.speed = 0.0f;
		}
		else
		{
			koreographer[current_tag].Play();
			
			playeranimator.speed = ani_speed;
		}
	}
	
	public bool GetIsPlaying()
	{
		return koreographer[current_tag].isPlaying;
	}
	
	void PlayDaceAnimation(KoreographyEvent evt)
	{
		playeranimator.SetTrigger(evt.GetTextValue());
		// Remembered so Pause and StopSound can bring back this speed after it was zeroed.
		ani_speed = playeranimator.speed;
	}
	
	public string GetMusicName()
	{
		return koreographer[current_tag].clip.name;
	}
}
