/*
 * Switches to another character. It plays an optional sound and waits delay_to_changereaction
 * seconds on top of the base delay. It then hides the current player and camera and shows the back
 * button, the next player and the next camera, skipping any that are unassigned.
 */
using UnityEngine;
using System.Collections;

public class PLayerChangeReaction : PlayerReaction {

    public GameObject currentplayer;
    public Camera currentcamera;
    public GameObject nextplayer;
    public Camera nextcamera;
    public GameObject buttonback;
    public AudioClip _clip;
    public float delay_to_changereaction;

    protected override void SpecificInit()
    {
        base.SpecificInit();
    }

    protected override void ImmediateReaction(MonoBehaviour monoBehaviour)
    {
        if (_clip && audiosource)
        {
            audiosource.PlayOneShot(_clip);
        }
        // The reaction is a ScriptableObject, so the wait runs on the MonoBehaviour that triggered
        // it; if that object is deactivated first, the switch does not happen.
        monoBehaviour.StartCoroutine(WaitToDelayChangeReaction());
    }

    IEnumerator WaitToDelayChangeReaction()
    {
        yield return new WaitForSeconds(delay_to_changereaction);
        if (currentplayer)
        {
            currentplayer.SetActive(false);
        }
        if (currentcamera)
        {
            currentcamera.gameObject.SetActive(false);
        }
        if (buttonback != null)
        {
            buttonback.SetActive(true);
        }
        if (nextplayer)
        {
            nextplayer.SetActive(true);
        }
        if (nextcamera)
        {
            nextcamera.gameObject.SetActive(true);
        }
    }
}
