/*
 * Runs a farm plot made of child fields. It loads the saved experience and unlock count, marks
 * which fields are open and which one is next, and lets the player select a field and plant the
 * crop chosen by CurrentPlantTag. Experience is kept in CurrentExp, clamped to 0–100 when changed,
 * saved through PlayerPrefsKey and shown by UIFarm as a 0–1 progress value. Awake sets the field
 * flags before Start calls InitOtherObjVisible, which reinitialises every field. Opening a field
 * spends 90 experience, shows an effect on it for two seconds, then refreshes the fields and the
 * progress bar.
 */
using UnityEngine;
using System.Collections;

public class Farm : MonoBehaviour
{
    private float CurrentExp = 100f;
    /// <summary>
    /// Children in the order GetComponentsInChildren returns them; a field's index here is also its
    /// place in the unlock order.
    /// </summary>
    private FarmField[] farmfieid;
    /// <summary>
    /// Marker that ResetNextFieldSignPoaision moves under the first locked field.
    /// </summary>
    public Transform nextfarmfieldsige;
    public Transform openfarmfield;

    /// <summary>
    /// Picks both the crop array in GetPlant and the uiplant entry used as the planting screen
    /// position.
    /// </summary>
    public int CurrentPlantTag;
    /// <summary>
    /// The one selected field, or null; selecting another field cleans this one first.
    /// </summary>
    private FarmField currentfarmfield;

    public GameObject[] plantbeets;     //甜菜
    public GameObject[] plantcorn;      //玉米
    public GameObject[] plantwheat;     //小麦
    public GameObject[] plantflowerorange;     //橙色
    public GameObject[] plantflowepink;     //粉色
    public GameObject[] plantflowepurple;     //紫色
    public GameObject[] plantflowered;     //红色
    public GameObject[] plantflowewhite;     //白色
    public GameObject[] plantfloweyellow;     //黄色

    public Transform[] uiplant; 
    public Transform uiprogress;
    private UIFarm uifarm;

    private AudioSource audiosource;
    public AudioClip _newfield;
    public AudioClip _clipselectfield;
    public AudioClip _clipunselectfield;

    void Awake()
    {
        uifarm = FindObjectOfType<UIFarm>();
        farmfieid = gameObject.GetComponentsInChildren<FarmField>();
        audiosource = gameObject.GetComponent<AudioSource>();
        InitFieldData();
    }

    void Start()
    {
        InitOtherObjVisible();
    }

    /// <summary>
    /// With 6 fields and a saved count of 3, fields 0 to 2 are unlocked, field 3 is the next field,
    /// and 4 and 5 are locked. Once the count reaches the field total, no field is marked next.
    /// </summary>
    private void InitFieldData()
    {
        CurrentExp = PlayerPrefsKey.GetFameExpNum();
        int unlocknum = PlayerPrefsKey.GetFameFieldUnLockNum();
        for (int i = 0; i < farmfieid.Length; i++)
        {
            if (i < unlocknum)
            {
                farmfieid[i].SetFieldIsUnLock(true);
            }
            else
            {
                farmfieid[i].SetFieldIsUnLock(false);
            }
            if (i == unlocknum)
            {
                farmfieid[i].SetFieldIsNextField(true);
            }
            else
            {
                farmfieid[i].SetFieldIsNextField(false);
            }
        }
    }

    private void InitOtherObjVisible(bool is_change_other = true)
    {
        int unlocknum = PlayerPrefsKey.GetFameFieldUnLockNum();
        ResetNextFieldSignPoaision(unlocknum);
        if (is_change_other)
        {
            // is_value true puts the loaded value into the UI without clamping it or saving it
            // again.
            ChangeCurrentExp(CurrentExp, true);
            foreach (FarmField _field in farmfieid)
            {
                _field.InitField();
            }

        }
    }

    private void ResetNextFieldSignPoaision(int _num)
    {
        // With every field unlocked there is no next field, and the sign is hidden.
        nextfarmfieldsige.gameObject.SetActive(_num < farmfieid.Length);
        if (_num >= farmfieid.Length) return;
        nextfarmfieldsige.parent = farmfieid[_num].transform;
        nextfarmfieldsige.localPosition = Vector3.zero;
    }

    public void OpenNewField()
    {
        // Each field costs 90 experience. For example, 95 leaves 5. With every field unlocked
        // nothing opens and nothing is spent.
        if (PlayerPrefsKey.GetFameFieldUnLockNum() >= farmfieid.Length) return;
        if (PlayerPrefsKey.GetFameExpNum() < 90)
        {
            uifarm.CanBeReclanimed();
            return;
        }
        // The saved count is raised before InitFieldData reads it again, so index unlocknum - 1
        // below is the field just opened.
        PlayerPrefsKey.SetFameFieldUnLockNum();
        ChangeCurrentExp(-90f);
        InitFieldData();
        if (_newfield)
        {
            audiosource.PlayOneShot(_newfield);
        }
        openfarmfield.gameObject.SetActive(true);
        int unlocknum = PlayerPrefsKey.GetFameFieldUnLockNum();
        openfarmfield.parent = farmfieid[unlocknum - 1].transform;
        openfarmfield.localPosition = Vector3.zero;
        StartCoroutine(WaitOpenNewFarmField());
    }

    IEnumerator WaitOpenNewFarmField()
    {
        // At first only the sign moves to the new next field; the fields and the progress bar are
        // refreshed after the two-second effect.
        InitOtherObjVisible(false);
        yield return new WaitForSeconds(2f);
        openfarmfield.gameObject.SetActive(false);
        InitOtherObjVisible();
    }

    public void SetCurrentPlantTag(int _tag)
    {
        CurrentPlantTag = _tag;
    }

    public void SetCurrentFarmField(FarmField _farmfield)
    {
        // The old field is cleared even when the new one is locked, so a tap on a locked field
        // deselects without selecting anything.
        if (currentfarmfield)
        {
            currentfarmfield.CleanFarmField();
            currentfarmfield = null;
        }
        if (_farmfield.GetFieldIsUnLock())
        {
            if (_clipselectfield)
            {
                audiosource.PlayOneShot(_clipselectfield);
            }
            currentfarmfield = _farmfield;
            currentfarmfield.SelectFarmField();
            if (!currentfarmfield.GetFieldIsUse())
            {
                // Planting on an empty field needs at least 10 experience. Below that the UIFarm
                // prompt shows instead, whether or not the field is in use.
                if(CurrentExp >= 10f)
                currentfarmfield.FieldToFarming(CurrentPlantTag, UICamera.currentCamera.WorldToScreenPoint(uiplant[CurrentPlantTag].localPosition));
            }
            if (CurrentExp < 10f)
            {
                uifarm.CanBeGrow();
            }
        }
        else
        {
            if (_clipunselectfield)
            {
                audiosource.PlayOneShot(_clipunselectfield);
            }
        }
    }

    public void CleanCurrentFarmField()
    {
        if (currentfarmfield)
        {
            currentfarmfield.CleanFarmField();
            currentfarmfield = null;
        }
    }

    /// <summary>
    /// Tags 0 to 8 pick a crop array in the order of the fields above, and any other tag falls back
    /// to beets. _type indexes within the chosen array.
    /// </summary>
    public GameObject GetPlant(int _tag, int _type)
    {
        switch (_tag)
        {
            case 0:
                return plantbeets[_type];
            case 1:
                return plantcorn[_type];
            case 2:
                return plantwheat[_type];
            case 3:
                return plantflowerorange[_type];
            case 4:
                return plantflowepink[_type];
            case 5:
                return plantflowepurple[_type];
            case 6:
                return plantflowered[_type];
            case 7:
                return plantflowewhite[_type];
            case 8:
                return plantfloweyellow[_type];
        }
        return plantbeets[_type];
    }

    /// <summary>
    /// Added changes are clamped and saved: 5 - 90 gives 0, and 95 + 10 gives 100. The progress bar
    /// gets CurrentExp / 100, so 45 shows as 0.45.
    /// </summary>
    public void ChangeCurrentExp(float _num, bool is_value = false)
    {
        if (is_value)
        {
            CurrentExp = _num;
        }
        else
        {
            CurrentExp += _num;
            if (CurrentExp < 0f)
            {
                CurrentExp = 0;
            }
            if (CurrentExp > 100f)
            {
                CurrentExp = 100;
            }
            PlayerPrefsKey.SetFameExpNum(CurrentExp);
        }

        uifarm.ChangeProgress(CurrentExp / 100f);
    }

}
