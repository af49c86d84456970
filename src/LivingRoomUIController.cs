/*
 * Turns every object in buttons on or off together, and Instance gives other scripts this
 * controller without a reference.
 */
using UnityEngine;

/// <summary>
/// The living room's buttons, hidden while the pet dances.
/// </summary>
public class LivingRoomUIController : MonoBehaviour
{
    public static LivingRoomUIController Instance;
    public GameObject[] buttons;

    void Awake()
    {
        // Set in Awake, so Instance is ready by any Start; a later controller overwrites it.
        Instance = this;
    }

    public void HideButtons()
    {
        SetButtonsActive(false);
    }

    public void ShowButtons()
    {
        SetButtonsActive(true);
    }

    void SetButtonsActive(bool _value)
    {
        foreach (GameObject _button in buttons)
        {
            _button.SetActive(_value);
        }
    }
}
