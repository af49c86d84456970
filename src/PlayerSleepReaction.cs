/*
 * Toggles the character between asleep and awake. Init restores the saved state and applies its
 * look; each reaction flips the state, saves it, notifies PLayerStateManager, reapplies the look
 * and plays an optional sound. Asleep means blinking off, the eye blend shape at 100, hidebg and
 * zzzz shown and the light hidden; awake reverses each of these.
 */
using UnityEngine;

public class PlayerSleepReaction : PlayerReaction {

    public CrazyMinnow.SALSA.RandomEyes3D randomeyes3d;
    public SkinnedMeshRenderer SkinRender;
    public int EyeBlindIndex;
    private bool is_sleep = false;
    public GameObject hidebg;
    public GameObject light;
    public GameObject zzzz;
    public AudioClip _clip;
    protected override void SpecificInit()
    {
        base.SpecificInit();
        is_sleep = PlayerPrefsKey.GetStatePLayerIsSleepData();
        // Applied in Init so the scene matches the saved state before any toggle.
        PlayerSleepChange();
    }
    protected override void ImmediateReaction(MonoBehaviour monoBehaviour)
    {
        if (is_sleep)
        {
            is_sleep = false;
        }
        else
        {
            is_sleep = true;
        }
        PlayerPrefsKey.SetStatePLayerIsSleepData(is_sleep);
        if (PLayerStateManager.instance)
        {
            PLayerStateManager.instance.ChangePlayerIsSleep();
        }
        PlayerSleepChange();
        if (_clip && audiosource)
        {
            audiosource.PlayOneShot(_clip);
        }
    }

    private void PlayerSleepChange()
    {
        if (is_sleep)
        {
            randomeyes3d.SetBlink(false);
            SkinRender.SetBlendShapeWeight(EyeBlindIndex, 100);
            hidebg.SetActive(true);
            zzzz.SetActive(true);
            light.SetActive(false);
        }
        else
        {
            randomeyes3d.SetBlink(true);
            SkinRender.SetBlendShapeWeight(EyeBlindIndex, 0);
            hidebg.SetActive(false);
            zzzz.SetActive(false);
            light.SetActive(true);
        }
    }
}
