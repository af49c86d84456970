/*
 * Runs the microphone controller's listen, record and play cycle from frame to frame and keeps the
 * player animation's talk and listen flags in step with it. LateUpdate steps the cycle only in
 * repeat mode or when the BaiduSTT type is selected. ProcessMicCtl first stops the mic while a
 * dance plays, pauses while the listen controller is speaking, and stops everything when the
 * animation cannot speak. Otherwise it makes at most one state change per frame. Enabling the
 * component stops the mic.
 */
using UnityEngine;

public class AIGLIptController : MonoBehaviour
{

    public AIGLMicController _micctl;
    public PlayerAniController _Aniset;
    public Camera _uiCamera;
    SoundControl danceSound;
    // Use this for initialization
    void Start()
    {
        // Found once. If the scene has no SoundControl, the dance check below is skipped.
        danceSound = FindObjectOfType<SoundControl>();
    }

    void ProcessMicCtl()
    {
        if (_micctl == null)
            return;

        if (danceSound && danceSound.IsDance)
        {
            // This runs every frame while dancing. MStop does nothing once the status is NONE.
            _micctl.MStop();
            return;
        }
        

        bool isTchPlayerAndUI = false;

        // While the listen controller speaks, the mic state and the animation flags are left as
        // they are.
        if (_micctl.playerLCon && _micctl.playerLCon.isSpeaking)
        {
            return;
        }

        if (isTchPlayerAndUI)
        {
            _Aniset.SetTalkState(false);
        }

        if (!_Aniset.IsCanSpeak())
        {
            _Aniset.SetTalkState(false);
            _Aniset.SetListenState(false);
            _micctl.MStop();
            return;
        }

        

        // Each IsFrom check also tests the status, so one frame moves at most one step: NONE, then
        // LISTEN, then RECORD, then PLAY, then LISTEN again.
        switch (_micctl._Status)
        {
            case AIGLMicController.StatusEnum.NONE:
                if(!isTchPlayerAndUI)
                {
                    _micctl.MStartListen();
                    _Aniset.SetTalkState(false);
                    _Aniset.SetListenState(false);
                }
                break;
            case AIGLMicController.StatusEnum.LISTEN:
                if (!isTchPlayerAndUI)
                    if (_micctl.IsFromListenToRecord())
                    {
                        Debug.Log("Listen To Record");
                        _micctl.MStartRecord();
                        _Aniset.SetTalkState(false);
                        _Aniset.SetListenState(true);
                    }
                break;
            case AIGLMicController.StatusEnum.RECORD:
                if (_micctl.IsFromRecordToPlay())
                {
                    Debug.Log("RecordToPlay");
                    _micctl.MStartPlay();
                    _Aniset.SetTalkState(true);
                    _Aniset.SetListenState(false);

                }

                break;
            case AIGLMicController.StatusEnum.PLAY:
                if (_micctl.IsFromPlayToListen())
                {
                    _micctl.MStartListen();
                    _Aniset.SetTalkState(false);
                    _Aniset.SetListenState(false);
                }
                break;
        }

    }
    void LateUpdate()
    {
        // Runs in LateUpdate, so the mic controller's Update has already refreshed its volume and
        // timers this frame.
        if(_micctl != null && (_micctl.isRepeat() || _micctl.currentSttType == AIGLMicController.STTType.BaiduSTT))
        {
            ProcessMicCtl();
        }
    }

    public void ResetCharaterAction()
    {
        if (_micctl != null)
        {
            _micctl.MStop();
        }
    }

    void OnEnable()
    {
        // Stops the microphone whenever the component is enabled again.
        ResetCharaterAction();
    }
}
