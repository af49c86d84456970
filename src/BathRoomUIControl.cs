using UnityEngine;

/// <summary>
/// The bathroom: its close-up views (players and cameras that reactions switch to) and the way back
/// to the main view.
/// </summary>
public class BathRoomUIControl : MonoBehaviour
{
    public static BathRoomUIControl instance;
    public GameObject mainplayer;
    public GameObject maincamera;
    public GameObject[] closeups;
    public GameObject buttonback;
    public GameObject menu;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Turns the close-ups off and the main player and camera on. The menu is shown again only
    /// when _show_menu, so a wash that starts here keeps it hidden.
    /// </summary>
    public void BackToMainCameraposition(bool _show_menu = true)
    {
        foreach (GameObject _closeup in closeups)
        {
            _closeup.SetActive(false);
        }
        buttonback.SetActive(false);
        mainplayer.SetActive(true);
        maincamera.SetActive(true);
        menu.SetActive(_show_menu);
    }
}
