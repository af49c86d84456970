using UnityEngine;

/// <summary>
/// The farm's experience bar and the tips that tell why a field cannot be opened or planted.
/// Each tip hides itself when its animation ends (PanelCloseCall).
/// </summary>
public class UIFarm : MonoBehaviour
{
    public UIProgressBar expprogress;
    public GameObject reclanimedtip;    // less than 90 experience: no new field
    public GameObject growtip;          // less than 10 experience: nothing planted

    public void CanBeReclanimed()
    {
        reclanimedtip.SetActive(true);
    }

    public void CanBeGrow()
    {
        growtip.SetActive(true);
    }

    public void ChangeProgress(float _value)
    {
        expprogress.value = _value;
    }
}
