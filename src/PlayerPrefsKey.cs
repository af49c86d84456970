/*
 * Keeps the game's saved data in PlayerPrefs under fixed string keys, plus session-only static
 * flags and counters. Typed getters and setters wrap each key, and each getter supplies its own
 * default for an empty save. Some farm keys are built by appending a fixed suffix to a field name
 * or plant tag. Coins, farm unlock and plant counts are read-modify-write helpers. The file also
 * stores a month-plus-seconds exit stamp and turns it into elapsed minutes, schedules at most one
 * Android notification per calendar day, and gates input while the pointer is over UI.
 */
using UnityEngine;
using Assets.SimpleAndroidNotifications;

public class PlayerPrefsKey {
    /// <summary>
    /// PlayerState
    /// </summary>
    static string PlayerStateHappyName = "State_Happy";
    /// <summary>
    /// Renaming any key string orphans values already saved under the old name, and the getters
    /// then return their defaults.
    /// </summary>
    static string PlayerStateCleanName = "State_Clean";
    static string PlayerStateSleepName = "State_Sleep";
    static string PlayerStateHungerName = "State_Hunger";
    static string PlayerStateIntelligenceName = "State_Intelligence";
    static string PlayerStateIsSleep = "PlayerIsSleep";
    static string PlayerCurrentDress = "PlayerCurrentDress";

    /// <summary>
    /// Game
    /// </summary>
    static string GameGuideIsUse = "GameGuideIsUse";
    static string GamePetName = "GamePetName";
    static string GameCurrentLevel = "GameCurrentLevel";
    static string GameCurrentExp = "GameCurrentExp";
    static string GameExitTime = "GameExitTime";
    /// <summary>
    /// FarmField
    /// </summary>

    static string FarmFieldUnLuckNum = "FarmFieldUnLuckNum";
    static string FarmFieldIsUse = "FarmFieldIsUse";
    static string FarmFieldTagNum = "FamrFieldTagNum";
    static string FarmFieldTypeNum = "FamrFieldTypeNum";
    static string FarmFieldExpNum = "FamrFieldExpNum";
    static string FarmFieldPlantNum = "FarmFieldPlantNum";
    
    /// <summary>
    /// Setting
    /// </summary>
    public static string Locale = "en";
    public const string TTS_Pitch = "TTS_Pitch";
    public const string TTS_Rate = "TTS_Rate";
    public const string TTS_Volume = "TTS_Volume";
    public const string TTS_Locale  = "TTS_Locale";

    public const string Repeat_Pitch = "Repeat_Pitch";
    public const string Repeat_Volume = "Repeat_Volume";

    /// <summary>
    /// Plain static fields are not saved and reset to these values each time the app starts.
    /// </summary>
    public static bool isStartGame = false;

    /// <summary>
    /// ads
    /// </summary>
    public static bool isBotInited = false;
    public static bool isLetterRunnerWin = false;

    /// <summary>
    /// 換房次數
    /// </summary>
    public static int changeRoomNumber = 0;
    /// <summary>
    /// 換房多次顯示廣告
    /// </summary>
    public static int changeRoomShowAdsNumber = 0;
    /// <summary>
    /// 广告曾经播放过，一个session只能播放一次。
    /// </summary>
    public static bool IsShowAdsBefore = false;
    /// <summary>
    /// 應該顯示廣告
    /// </summary>
    public static bool CanShowAds
    {
        get {
            // The threshold is the triangular number of changeRoomShowAdsNumber + 1. For example,
            // 0 gives 0 (always true), 1 gives (3*2)/2 = 3, 2 gives 6, and 3 gives 10 room
            // changes.
            int RoomnumForShow = changeRoomShowAdsNumber;
            if (changeRoomShowAdsNumber == 0)
            {

            }
            else {
                RoomnumForShow = (RoomnumForShow + 2) * (RoomnumForShow + 1) / 2;
            }
            if (changeRoomNumber >= RoomnumForShow)
            {
                return true;
            }
            return false;
        
        }
    }

    public static void AddGameCoins(int Coins)
    {
        // An empty save starts from 200 coins. A negative result is stored as 0, so spending 80
        // from 50 leaves 0.
        int balance = GetGameCoins() + Coins;
        if (balance < 0)
        {
            PlayerPrefs.SetInt("GameCoins", 0);
        }
        else {

            PlayerPrefs.SetInt("GameCoins", balance);
        }
        // The coin display is refreshed only when the outdoor UI controller exists.
        if (OutDoorUIController.instance)
        {
            OutDoorUIController.instance.ChangeCoinNum();
        }
    }
    public static int GetGameCoins() {
        return PlayerPrefs.GetInt("GameCoins", 200);
    }
    public static void SetStateHappyData(float _value) {
        PlayerPrefs.SetFloat(PlayerStateHappyName,_value);
    }
    public static void SetStateCleanData(float _value)
    {
        PlayerPrefs.SetFloat(PlayerStateCleanName, _value);
    }
    public static void SetStateSleepData(float _value)
    {
        PlayerPrefs.SetFloat(PlayerStateSleepName, _value);
    }
    public static void SetStateHungerData(float _value)
    {
        PlayerPrefs.SetFloat(PlayerStateHungerName, _value);
    }
    public static void SetStateIntelligenceData(float _value)
    {
        PlayerPrefs.SetFloat(PlayerStateIntelligenceName, _value);
    }
    public static float GetStateHappyData() {
        // Defaults for a new save are happy 65, clean 30, sleep 55, hunger 30 and intelligence 55.
        return PlayerPrefs.GetFloat(PlayerStateHappyName, 65f);
    }
    public static float GetStateCleanData()
    {
        return PlayerPrefs.GetFloat(PlayerStateCleanName, 30f);
    }
    public static float GetStateSleepData()
    {
       return PlayerPrefs.GetFloat(PlayerStateSleepName, 55f);
    }
    public static float GetStateHungerData()
    {
        return PlayerPrefs.GetFloat(PlayerStateHungerName, 30f);
    }
    public static float GetStateIntelligenceData()
    {
       return PlayerPrefs.GetFloat(PlayerStateIntelligenceName, 55f);
    }
    public static void SetStatePLayerIsSleepData(bool _value)
    {
        if (_value)
        {

            PlayerPrefs.SetInt(PlayerStateIsSleep, 1);
        }
        else
        {
            PlayerPrefs.SetInt(PlayerStateIsSleep, 0);
        }
    }
    public static bool GetStatePLayerIsSleepData()
    {
        // Stored as 1 or 0, and only 1 reads as asleep.
        if (PlayerPrefs.GetInt(PlayerStateIsSleep, 0) == 1)
        {
            return true;
        }
        else {
            return false;
        }
    }

    public static void SetPlayerCurrentDress(int _value)
    {
        PlayerPrefs.SetInt(PlayerCurrentDress, _value);
    }
    public static int GetPlayerCurrentDress()
    {
        return PlayerPrefs.GetInt(PlayerCurrentDress, 0);
    }

    public static void SetGameCurrentLevelData(int _value) {
        PlayerPrefs.SetInt(GameCurrentLevel, _value);
    }
    public static void SetGameCurrentExpData(float _value)
    {
        PlayerPrefs.SetFloat(GameCurrentExp, _value);
    }
    public static int GetGameCurrentLevelData() {
        // A new save starts at level 1 with 0 experience.
        return PlayerPrefs.GetInt(GameCurrentLevel, 1);
    }
    public static float GetGameCurrentExpData()
    {
      return  PlayerPrefs.GetFloat(GameCurrentExp, 0);
    }
    public static void SetGameExitTimeData(string _time) {
        PlayerPrefs.SetString(GameExitTime, _time);
    }
    public static string GetGameExitTimeData() {
       return PlayerPrefs.GetString(GameExitTime,string.Empty);
    }
    public static void SetGamePetNameData(string _value) {
        PlayerPrefs.SetString(GamePetName, _value);
    }
    public static string GetGamePetNameData()
    {
        return PlayerPrefs.GetString(GamePetName, "Pet Name");
    }
    public static void SetGameGuideIsUse()
    {
        PlayerPrefs.SetInt(GameGuideIsUse, 1);
    }
    public static bool GetGameGuideIsUse()
    {
        // Any nonzero stored value counts as the guide already used.
        if (PlayerPrefs.GetInt(GameGuideIsUse, 0) == 0)
        {
            return false;
        }
        else {
            return true;
        }
    }
    public static void SetFameFieldUnLockNum()
    {
        // Increments the stored count, so the first call on a new save stores 2, because the
        // getter's default is 1.
        PlayerPrefs.SetInt(FarmFieldUnLuckNum, GetFameFieldUnLockNum() + 1);
    }
    public static int GetFameFieldUnLockNum()
    {
        return PlayerPrefs.GetInt(FarmFieldUnLuckNum, 1);
    }
    public static void SetFameIsUse(string _fieldname,bool _value)
    {
        if (_value)
        {

            // The key is the field name followed by a fixed suffix, so each field keeps its own
            // flag, tag and type.
            PlayerPrefs.SetInt(_fieldname + FarmFieldIsUse, 1);
        }
        else
        {
            PlayerPrefs.SetInt(_fieldname + FarmFieldIsUse, 0);
        }
    }
    public static bool GetFameIsUse(string _fieldname)
    {
        if (PlayerPrefs.GetInt(_fieldname + FarmFieldIsUse, 0) == 0)
        {
            return false;
        }
        else {
            return true;
        }
    }
    public static void SetFameTagNum(string _fieldname,int _typetag)
    {
        PlayerPrefs.SetInt(_fieldname+ FarmFieldTagNum, _typetag);
    }
    public static int GetFameTagNum(string _fieldname)
    {
        return PlayerPrefs.GetInt(_fieldname + FarmFieldTagNum, 0);
    }
    public static void SetFameTypeNum(string _fieldname, int _typetag)
    {
        PlayerPrefs.SetInt(_fieldname + FarmFieldTypeNum, _typetag);
    }
    public static int GetFameTypeNum(string _fieldname)
    {
        return PlayerPrefs.GetInt(_fieldname + FarmFieldTypeNum, 0);
    }
    public static void SetFameExpNum(float _typetag)
    {
        PlayerPrefs.SetFloat(FarmFieldExpNum, _typetag);
    }
    public static float GetFameExpNum()
    {
        // This single value is shared by all fields because its key has no field name, and it
        // defaults to 100.
        return PlayerPrefs.GetFloat(FarmFieldExpNum, 100f);
    }
    public static void SetFameFieldPlantNum(int _planttag, int _plantnum)
    {
        // Adds a possibly negative delta to the per-tag count and floors it at 0. A count of 2
        // changed by -5 is stored as 0.
        int plantCount = GetFameFieldPlantNum(_planttag) + _plantnum;
        if (plantCount < 0) plantCount = 0;
        PlayerPrefs.SetInt(FarmFieldPlantNum +_planttag.ToString(), plantCount);
    }
    public static int GetFameFieldPlantNum(int _planttag)
    {
        return PlayerPrefs.GetInt(FarmFieldPlantNum + _planttag.ToString(), 0);
    }
    public static int getSurplusTimeCount()
    {
        int surplusTime = 0;
        int nowMonth = System.DateTime.Now.Month;
        int nowDay = System.DateTime.Now.Day;
        int nowHour = System.DateTime.Now.Hour;
        int nowMinute = System.DateTime.Now.Minute;
        int nowSecond = System.DateTime.Now.Second;
        // Month is kept apart because the seconds count only covers day of month, hour, minute and
        // second.
        int nowTime = timeChangeToSecond(nowDay, nowHour, nowMinute, nowSecond);

        string exitTime = PlayerPrefsKey.GetGameExitTimeData();
        string[] arr = exitTime.Split('-');

        // With no stored stamp, the empty string splits into one element, so the result is 0.
        if (arr.Length <= 1)
            return 0;

        int preMon = int.Parse(arr[0]);
        int preTime = int.Parse(arr[1]);
        // A different month returns 10000 without measuring. Otherwise the result is whole
        // minutes, for example stored "3-439384" and now 442984 in the same month gives 3600 / 60
        // = 60.
        if (nowMonth != preMon)
            surplusTime = 10000;
        else
            surplusTime = (nowTime - preTime) / 60;

        return surplusTime;
    }
    public static void SaveExitTime()
    {
        string saveTime = string.Empty;
        int lastMonth = System.DateTime.Now.Month;
        int lastDay = System.DateTime.Now.Day;
        int lastHour = System.DateTime.Now.Hour;
        int lastMinute = System.DateTime.Now.Minute;
        int lastSecond = System.DateTime.Now.Second;
        // Stored as "month-seconds" and read back by getSurplusTimeCount.
        saveTime = lastMonth + "-" + timeChangeToSecond(lastDay, lastHour, lastMinute, lastSecond);
        PlayerPrefsKey.SetGameExitTimeData(saveTime);
    }
    public static int timeChangeToSecond(int day, int hour, int minute, int second)
    {
        // Counts seconds from the start of the month, using day of month. Day 5, 02:03:04 gives 4
        // + 180 + 7200 + 432000 = 439384.
        return second + minute * 60 + hour * 3600 + day * (24 * 3600);
    }
    public static string previousSceneName = "SceneLivingRoom";
    public static bool IsFirstLoad = true;
    public static float NotifiPlayerState = 20f;
    public static void SetNotification(string title, string message, int seconds,int tag)
    {
        // The saved day defaults to 0, and DayOfYear is never 0, so the first call ever always
        // schedules.
        int day = System.DateTime.Now.DayOfYear - PlayerPrefs.GetInt("notificationDay");
        Debug.Log("notifi = " + day + " tag == " + tag);
        if (day != 0)
        {
            NotificationIcon iconid;
            // Tags 0 to 4 pick a specific icon, and any other tag uses the message icon.
            switch (tag)
            {
                case 0: iconid = NotificationIcon.Bell;
                    break;
                case 1: iconid = NotificationIcon.Biohazard;
                    break;
                case 2: iconid = NotificationIcon.Clock;
                    break;
                case 3: iconid = NotificationIcon.Cloud;
                    break;
                case 4: iconid = NotificationIcon.Coin;
                    break;
                default:
                    iconid = NotificationIcon.Message;
                    break;
            }

            // Cancels every pending notification first, so only this one remains scheduled, and
            // then stamps today so later calls today do nothing.
            NotificationManager.CancelAll();
            NotificationManager.SendWithAppIcon(System.TimeSpan.FromSeconds(seconds), title, message, new Color(0, 0.6f, 1), iconid);
            PlayerPrefs.SetInt("notificationDay", System.DateTime.Now.DayOfYear);
        }
    }

    public static float MoreCloseTime;
    public static bool IsMouseOverUI
    {
        get
        {
            // For half a second after MoreCloseTime is set, input is treated as over UI.
            if (Time.time - MoreCloseTime <= 0.5f) return true;

            // Only the first touch is tested. With no touch, as with a mouse, this returns false.
            if (Input.touchCount > 0)
            {
                if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

        }
    }

}
