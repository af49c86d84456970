using UnityEngine;

/// <summary>
/// The outdoor UI: UIHUD turns its Panel_Menu child on outdoors and off elsewhere, and
/// PlayerPrefsKey.AddGameCoins refreshes its coin label.
/// </summary>
public class OutDoorUIController : MonoBehaviour
{
    public static OutDoorUIController instance;
    public UILabel coinlabel;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ChangeCoinNum();
    }

    public void ChangeCoinNum()
    {
        coinlabel.text = PlayerPrefsKey.GetGameCoins().ToString();
    }
}
