/*
 * Drives the HUD: five stat buttons whose fills tween toward values read from PLayerStateManager,
 * a level label with an experience bar, and switching between rooms. Start sets the stat fills
 * directly, and later refreshes animate from whatever fill is showing. A room request goes through
 * OpenScene, which may first show an interstitial ad and leave ChangeRoom to run when it closes.
 * ChangeRoom turns off every assigned room's camera and player, then turns on those of the chosen
 * room, with extra steps picked by substrings of the application identifier.
 */
using UnityEngine;
using System.Collections;

public class UIHUD : MonoBehaviour {
    /// <summary>
    /// Set in Awake; the static Show and Hide go through it, and a UIHUD that wakes later replaces
    /// it.
    /// </summary>
    public static UIHUD instance;

    /// <summary>
    /// Found once in Awake and read by every refresh and room change, so a PLayerStateManager must
    /// already be in the scene then.
    /// </summary>
    private PLayerStateManager playerstatemanager;
    public GameObject _game_obj;
    public GameObject pro_current;
    /// <summary>
    /// Each stat button needs children named SpriteProgressBg and SpriteProgress, looked up by name
    /// in ChangePlayerStateValue.
    /// </summary>
    public Transform button_outdoor;
    public Transform button_indoor;
    public Transform button_kitchenroom;
    public Transform button_bathroom;
    public Transform button_bedroom;

    public PlayerListenController plc;
    public Transform SettingButton;

    /// <summary>
    /// Shown on entering the bedroom when sleep and coins allow, hidden on any room change and
    /// after ButtonFullSleep brings stored sleep above 88.
    /// </summary>
    public GameObject _panelfullsleep;

	void Awake () 
    {
        instance = this;
        playerstatemanager = FindObjectOfType<PLayerStateManager>();
	}

    void Start()
    {
        // True makes each stat fill jump to its value first, so the first tween has zero length;
        // the level bar ignores the flag and always tweens.
        InitPanelData(true);
    }
    public static void Show()
    {
        instance._Show();
    }
    public void _Show()
    {
        if (_game_obj != null)
            _game_obj.SetActive(true);
    }

    public static void Hide()
    {
        instance._Hide();
    }
    public void _Hide()
    {
        if (_game_obj != null)
            _game_obj.SetActive(false);
    }

    void InitPanelData(bool _is_first = false)
    {
        ChangeCurrentLevelData();
        ChangeValueOutDoor(_is_first);
        ChangevalueInDoor(_is_first);
        ChangeValueBathRoom(_is_first);
        ChangeValueBedRoom(_is_first);
        ChangeValuekithenRoom(_is_first);
    }

    /// <summary>
    /// Sets sleep to 100 through PLayerStateManager.instance when one exists and always subtracts
    /// 50 coins; the panel closes only if the stored sleep then reads above 88.
    /// </summary>
    public void ButtonFullSleep()
    {
        if (PLayerStateManager.instance)
            PLayerStateManager.instance.ChangeValueSleep(100f);
        PlayerPrefsKey.AddGameCoins(-50);
        if (PlayerPrefsKey.GetStateSleepData() > 88f)
        {
            if (_panelfullsleep)
                _panelfullsleep.SetActive(false);
        }
    }
    public UILabel current_level;
    public UISprite pro_currentExp;
    public void ChangeCurrentLevelData()
    {
        if (current_level != null)
        {
            current_level.text = "" + playerstatemanager.CurrentLevel.ToString();
        }
        if (pro_currentExp != null)
        {
            // The level bar tweens at 5 s per full bar, so a fill going from 0.2 to 0.7 takes 2.5
            // s.
            ChangeValue(pro_currentExp.transform, pro_currentExp.fillAmount, playerstatemanager.CurrentExp / playerstatemanager.GetLevelExp(), true);
        }
    }

    /// <summary>
    /// Each of these five binds one button to one PLayerStateManager value; the value is divided by
    /// 100 for the fill, so 100 means a full bar.
    /// </summary>
    public void ChangeValueOutDoor(bool _is_first = false)
    {
        ChangePlayerStateValue(button_outdoor, playerstatemanager.PlayerValueHappy, _is_first);
    }

    public void ChangevalueInDoor(bool _is_first = false)
    {
        ChangePlayerStateValue(button_indoor, playerstatemanager.PlayerValueIntelligence, _is_first);
    }
    public void ChangeValuekithenRoom(bool _is_first = false)
    {
        ChangePlayerStateValue(button_kitchenroom, playerstatemanager.PlayerValueHunger, _is_first);
    }
    public void ChangeValueBathRoom(bool _is_first = false)
    {
        ChangePlayerStateValue(button_bathroom, playerstatemanager.PlayerValueClean, _is_first);
    }
    public void ChangeValueBedRoom(bool _is_first = false)
    {
        ChangePlayerStateValue(button_bedroom, playerstatemanager.PlayerValueSleep, _is_first);
    }

    /// <summary>
    /// The warning background shows at 30 or below and hides above it: 30 shows it, 30.5 does not.
    /// </summary>
    void ChangePlayerStateValue(Transform _button, float _value, bool _is_first = false)
    {
        if (_value <= 30F)
            _button.Find("SpriteProgressBg").gameObject.SetActive(true);
        else
            _button.Find("SpriteProgressBg").gameObject.SetActive(false);
        // Setting the fill to the target first makes from and to equal, giving a zero-duration
        // tween.
        if (_is_first)
        {
            _button.Find("SpriteProgress").GetComponent<UISprite>().fillAmount = _value / 100f;
        }
        ChangeValue(_button.Find("SpriteProgress"), _button.Find("SpriteProgress").GetComponent<UISprite>().fillAmount, _value / 100f);
    }

    /// <summary>
    /// Restarts the TweenFill on _progress with a duration proportional to the gap, 10 s per full
    /// bar for stats and 5 s for the level bar; a stat going from 0.8 to 0.5 takes 3 s. Only stat
    /// bars start the percentage label coroutine.
    /// </summary>
    void ChangeValue(Transform _progress, float _current_value, float _next_value,bool _is_level = false)
    {

        TweenFill change_value = _progress.GetComponent<TweenFill>();
        change_value.enabled = true;
        change_value.from = _current_value;
        change_value.to = _next_value;
        if (_is_level)
            change_value.duration = Mathf.Abs(_current_value - _next_value) * 5f;
        else
            change_value.duration = Mathf.Abs(_current_value - _next_value) * 10f;

        change_value.style = UITweener.Style.Once;
        // Resetting before PlayForward restarts from the new from value even if an earlier tween
        // on this fill was still running.
        change_value.ResetToBeginning();
        change_value.PlayForward();
        if (!_is_level)
        {

            StartCoroutine(ChangeLabelValue(_progress, _next_value));
        }
    }

    /// <summary>
    /// Polls every 0.2 s until the fill's tween has ended, also when it ends a rounding off the
    /// target or a newer tween took it over. It then holds 0.5 s before fading the label out.
    /// </summary>
    IEnumerator ChangeLabelValue(Transform _progress, float _next_value)
    {
        // Needs a CurrentValue child beside _progress carrying both a UILabel and a TweenAlpha.
        UILabel _label = _progress.parent.Find("CurrentValue").GetComponent<UILabel>();
        _label.gameObject.SetActive(true);
        _label.alpha = 1f;
        UISprite _sprite = _progress.GetComponent<UISprite>();
        while (true)
        {
            // The int cast truncates, so a fill of 0.679 shows 67%.
            _label.text = (int)(_sprite.fillAmount * 100f) + "%";
            if (!_progress.GetComponent<TweenFill>().enabled)
            {
                break;
            }
            yield return waitsecond;
        }
        yield return new WaitForSeconds(0.5f);
        TweenAlpha _fade = _label.GetComponent<TweenAlpha>();

        _fade.enabled = true;
        _fade.style = UITweener.Style.Once;
        _fade.ResetToBeginning();
        _fade.PlayForward();
    }
    /// <summary>
    /// Deactivates the given object; the next ChangeLabelValue run re-activates its label and
    /// resets alpha to 1.
    /// </summary>
    public void OnFinshTextValueChange(GameObject _obj)
    {
        _obj.SetActive(false);

    }


    public void OpenOutDoorScene()
    {
        OpenScene(PLayerStateManager.Room.OutDoor);
    }
    public void OpenLivingRoomScene()
    {
        OpenScene(PLayerStateManager.Room.LivingRoom);
    }
    public void OpenKitchenScene()
    {
        OpenScene(PLayerStateManager.Room.Kitchenroom);
    }
    public void OpenBedRoomScene()
    {
        OpenScene(PLayerStateManager.Room.BedRoom);
    }
    public void OpenBathRoomScene()
    {
        OpenScene(PLayerStateManager.Room.BathRoom);
    }
    /// <summary>
    /// Holds the requested room from OpenScene until ChangeRoom runs, possibly later from the ad
    /// callback; a newer request before then overwrites it.
    /// </summary>
    PLayerStateManager.Room CurrentRoom;
    /// <summary>
    /// Choosing the room already current only refreshes the panel with tweens. Otherwise the change
    /// is counted, and if an interstitial is ready and PlayerPrefsKey.CanShowAds allows, the count
    /// resets, the shown-ad counter rises and ChangeRoom waits for the ad to close; without an ad
    /// the room changes at once. is_first_load skips both the same-room check and the ad.
    /// </summary>
    void OpenScene(PLayerStateManager.Room _room, bool is_first_load = false)
    {
        if (_room == playerstatemanager.GetCurrentRoom() && !is_first_load)
        {
            InitPanelData();
        }
        else
        {
            CurrentRoom = _room;
            if (!is_first_load)
            {
                PlayerPrefsKey.changeRoomNumber++;
                if (MobileAdsManager.main.IsInterstitialReady() && PlayerPrefsKey.CanShowAds)
                {
                		PlayerPrefsKey.changeRoomShowAdsNumber++;
				        PlayerPrefsKey.changeRoomNumber = 0;
                    // Subscribing before showing attaches the handler before the close event can
                    // fire; AdsCallBack removes itself, so each ad leads to one room change.
                    GoogleMobileAd.OnInterstitialClosed += AdsCallBack;
                    MobileAdsManager.main.ShowInterstitialAds(string.Empty);
                }
                else
                {
                    ChangeRoom();
                }
            }
            else
            {
                ChangeRoom();
            }
        }
    }
    private void AdsCallBack()
    {
        GoogleMobileAd.OnInterstitialClosed -= AdsCallBack;
        ChangeRoom();
    }
    /// <summary>
    /// A room whose camera reference is unassigned is skipped when hiding and when showing; once
    /// its camera is set, its player (and bathroom_statetrgger for the bathroom) must be set too,
    /// as they are used directly.
    /// </summary>
    void ChangeRoom()
    {
        PLayerStateManager.Room _room = CurrentRoom;

        // Stored first, so GetCurrentRoom already reports the new room while the scene objects
        // switch.
        playerstatemanager.SetCurrentRoom(_room);
        if (BathRoomUIControl.instance)
        {

            BathRoomUIControl.instance.BackToMainCameraposition();
        }
        // Any LivingRoomCameraController under each camera gets MoveInitPostionIm before that
        // camera object is deactivated.
        if (outdoor_camera)
        {
            if (outdoor_camera.GetComponentInChildren<LivingRoomCameraController>())
            {
                outdoor_camera.GetComponentInChildren<LivingRoomCameraController>().MoveInitPostionIm();
            }
            outdoor_camera.SetActive(false);
            outdoor_player.SetActive(false);
        }
        if (livingroom_camera)
        {
            if (livingroom_camera.GetComponentInChildren<LivingRoomCameraController>())
            {
                livingroom_camera.GetComponentInChildren<LivingRoomCameraController>().MoveInitPostionIm();
            }
            livingroom_camera.SetActive(false);
            livingroom_player.SetActive(false);
            if (livingroom_dance)
            {
                livingroom_dance.SetActive(false);
            }

        }
        if (bedroom_camera)
        {
            if (bedroom_camera.GetComponentInChildren<LivingRoomCameraController>())
            {
                bedroom_camera.GetComponentInChildren<LivingRoomCameraController>().MoveInitPostionIm();
            }
            bedroom_camera.SetActive(false);
            bedroom_player.SetActive(false);
            // Every room change hides the full-sleep panel; only the bedroom branch below may show
            // it again.
            if (_panelfullsleep)
                _panelfullsleep.SetActive(false);
        }
        if (kitchen_camera)
        {
            if (kitchen_camera.GetComponentInChildren<LivingRoomCameraController>())
            {
                kitchen_camera.GetComponentInChildren<LivingRoomCameraController>().MoveInitPostionIm();
            }
            kitchen_camera.SetActive(false);
            kitchen_player.SetActive(false);
        }
        if (bathroom_camera)
        {
            if (bathroom_camera.GetComponentInChildren<LivingRoomCameraController>())
            {
                bathroom_camera.GetComponentInChildren<LivingRoomCameraController>().MoveInitPostionIm();
            }
            bathroom_camera.SetActive(false);
            bathroom_player.SetActive(false);
            bathroom_statetrgger.SetActive(false);

        }
        // Hidden on every change and re-enabled only in the OutDoor branch.
        if (OutDoorUIController.instance)
            OutDoorUIController.instance.transform.Find("Panel_Menu").gameObject.SetActive(false);

        #region 根据场景初始化UI
        if (_room == PLayerStateManager.Room.OutDoor)
        {
            if (OutDoorUIController.instance)
                OutDoorUIController.instance.transform.Find("Panel_Menu").gameObject.SetActive(true);
            if (outdoor_camera)
            {
                outdoor_camera.SetActive(true);
                outdoor_player.SetActive(true);
                // Builds whose identifier contains "giraffe" point plc at this room's player
                // components and move SettingButton to y 250 outdoors or 110 indoors; in indoor
                // rooms, "dalmatian" builds call CloseWeather on any CongnizeWeatherDal in the
                // scene.
                if (Application.identifier.Contains("giraffe"))
                {
                    plc.SetPlayerObject(outdoor_player.GetComponent<AIGLMicController>(), outdoor_player.GetComponent<PlayerAniController>());
                    SettingButton.localPosition = new Vector3(SettingButton.localPosition.x, 250, 0);
                }
            }
        }
        else if (_room == PLayerStateManager.Room.LivingRoom)
        {
            if (livingroom_camera)
            {
                livingroom_camera.SetActive(true);
                livingroom_player.SetActive(true);
                if (livingroom_dance)
                {
                    livingroom_dance.SetActive(true);
                }
                if (Application.identifier.Contains("giraffe"))
                {
                    plc.SetPlayerObject(livingroom_player.GetComponent<AIGLMicController>(), livingroom_player.GetComponent<PlayerAniController>());
                    SettingButton.localPosition = new Vector3(SettingButton.localPosition.x, 110, 0);
                }
                else if(Application.identifier.Contains("dalmatian"))
                {
                    CongnizeWeatherDal con = FindObjectOfType<CongnizeWeatherDal>();
                    if(con)
                    {
                    	con.CloseWeather();

                    }
                }
            }
        }
        else if (_room == PLayerStateManager.Room.Kitchenroom)
        {
            if (kitchen_camera)
            {
                kitchen_camera.SetActive(true);
                kitchen_player.SetActive(true);
                if (Application.identifier.Contains("giraffe"))
                {
                    plc.SetPlayerObject(kitchen_player.GetComponent<AIGLMicController>(), kitchen_player.GetComponent<PlayerAniController>());
                    SettingButton.localPosition = new Vector3(SettingButton.localPosition.x, 110, 0);
                }
                else if(Application.identifier.Contains("dalmatian"))
                {
                    CongnizeWeatherDal con = FindObjectOfType<CongnizeWeatherDal>();
                    if(con)
                    {
                        con.CloseWeather();
                    }
                }
            }
        }
        else if (_room == PLayerStateManager.Room.BedRoom)
        {
            if (bedroom_camera)
            {
                bedroom_camera.SetActive(true);
                bedroom_player.SetActive(true);
                // Sleep 88 with 50 coins shows the panel; sleep 88.1, or fewer than 50 coins, does
                // not.
                if (PlayerPrefsKey.GetStateSleepData() <= 88f && PlayerPrefsKey.GetGameCoins() >= 50)
                {
                    if (_panelfullsleep)
                        _panelfullsleep.SetActive(true);
                }
                if (Application.identifier.Contains("giraffe"))
                {
                    plc.SetPlayerObject(bedroom_player.GetComponent<AIGLMicController>(), bedroom_player.GetComponent<PlayerAniController>());
                    SettingButton.localPosition = new Vector3(SettingButton.localPosition.x, 110, 0);
                }
                else if(Application.identifier.Contains("dalmatian"))
                {
                    CongnizeWeatherDal con = FindObjectOfType<CongnizeWeatherDal>();
                    if(con)
                    {
                        con.CloseWeather();
                    }
                }

            }
        }
        else if (_room == PLayerStateManager.Room.BathRoom)
        {
            if (bathroom_camera)
            {
                bathroom_camera.SetActive(true);
                bathroom_player.SetActive(true);
                bathroom_statetrgger.SetActive(true);
                if (Application.identifier.Contains("giraffe"))
                {
                    plc.SetPlayerObject(bathroom_player.GetComponent<AIGLMicController>(), bathroom_player.GetComponent<PlayerAniController>());
                    SettingButton.localPosition = new Vector3(SettingButton.localPosition.x, 110, 0);
                }
                else if(Application.identifier.Contains("dalmatian"))
                {
                    CongnizeWeatherDal con = FindObjectOfType<CongnizeWeatherDal>();
                    if(con)
                    {
                        con.CloseWeather();
                    }
                }

            }

        }
        #endregion
    }

    /// <summary>
    /// Per-room camera and player objects; a null camera makes ChangeRoom skip that room and its
    /// other objects entirely.
    /// </summary>
    public GameObject livingroom_camera;
    public GameObject livingroom_player;
    public GameObject livingroom_dance;

    public GameObject outdoor_camera;
    public GameObject outdoor_player;

    public GameObject bedroom_camera;
    public GameObject bedroom_player;

    public GameObject kitchen_camera;
    public GameObject kitchen_player;

    public GameObject bathroom_camera;
    public GameObject bathroom_player;
    public GameObject bathroom_statetrgger;
    /// <summary>
    /// One 0.2 s wait object is shared by all running label coroutines, so polling creates no new
    /// WaitForSeconds per step.
    /// </summary>
    WaitForSeconds waitsecond = new WaitForSeconds(0.2f);
}
