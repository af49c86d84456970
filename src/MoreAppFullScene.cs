using UnityEngine;

/// <summary>
/// Holds the full-screen more-apps panel and game references, set in the Inspector.
/// </summary>
public class MoreAppFullScene : MonoBehaviour
{
    public GameObject MorePanel;
    public GameObject[] Games;
    public bool IsShowInStart;

    int CurrentIndex;

    void Start()
    {
    }

    public void ShowMoreApp()
    {
    }
    public void ClickLink()
    {
    }
    public void CloseMorePanel()
    {
    }

}
