using UnityEngine;

/// <summary>
/// The level-up popup. PLayerStateManager shows it when the pet levels up, and it pays the new
/// level's reward into the coins.
/// </summary>
public class UIUpgrade : MonoBehaviour
{
    public static UIUpgrade instance;
    public GameObject _game_obj;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        instance._game_obj.SetActive(true);
        PlayerPrefsKey.AddGameCoins(PLayerStateManager.instance.GetLevelReward());
    }
}
