using UnityEngine;
using DG.Tweening;

/// <summary>
/// One plot of the farm. Tapping it hands it to Farm.SetCurrentFarmField. What is planted is
/// saved under the field's name, so every field needs its own name.
/// </summary>
public class FarmField : MonoBehaviour
{
    public GameObject lockfield;    // shown while locked
    public GameObject nextfield;    // shown on the next field to open
    public GameObject selectsign;
    private Farm farm;
    private bool isunlock;
    private GameObject plant;

    void Awake()
    {
        farm = FindObjectOfType<Farm>();
    }

    void OnMouseDown()
    {
        farm.SetCurrentFarmField(this);
    }

    public void SetFieldIsUnLock(bool _value)
    {
        isunlock = _value;
        lockfield.SetActive(!_value);
    }

    public void SetFieldIsNextField(bool _value)
    {
        nextfield.SetActive(_value);
    }

    public bool GetFieldIsUnLock()
    {
        return isunlock;
    }

    public bool GetFieldIsUse()
    {
        return PlayerPrefsKey.GetFameIsUse(name);
    }

    public void SelectFarmField()
    {
        selectsign.SetActive(true);
    }

    public void CleanFarmField()
    {
        selectsign.SetActive(false);
    }

    /// <summary>
    /// Shows the saved plant, if any, on the field.
    /// </summary>
    public void InitField()
    {
        if (plant)
        {
            Destroy(plant);
        }
        if (GetFieldIsUse())
        {
            ShowPlant();
            plant.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Plants the crop of plantTag. The plant flies from the crop's button (uiScreenPosition) to
    /// the field.
    /// </summary>
    public void FieldToFarming(int plantTag, Vector3 uiScreenPosition)
    {
        PlayerPrefsKey.SetFameIsUse(name, true);
        PlayerPrefsKey.SetFameTagNum(name, plantTag);
        PlayerPrefsKey.SetFameTypeNum(name, 0);
        ShowPlant();
        uiScreenPosition.z = Camera.main.WorldToScreenPoint(transform.position).z;
        plant.transform.position = Camera.main.ScreenToWorldPoint(uiScreenPosition);
        plant.transform.DOLocalMove(Vector3.zero, 1f);
    }

    private void ShowPlant()
    {
        plant = Instantiate(farm.GetPlant(PlayerPrefsKey.GetFameTagNum(name), PlayerPrefsKey.GetFameTypeNum(name)));
        plant.transform.parent = transform;
    }
}
