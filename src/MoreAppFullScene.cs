/*
 * Shows a panel with one randomly chosen entry of Games active, opens the URL at the same index in
 * G.more_game_url, and on closing stores Time.time in PlayerPrefsKey.MoreCloseTime; Start hides
 * the panel and shows it at once when IsShowInStart is set.
 */
using UnityEngine;

public class MoreAppFullScene : MonoBehaviour
{
    public GameObject MorePanel;
    public GameObject[] Games;
    public bool IsShowInStart;

    int CurrentIndex;

    void Start()
    {
        MorePanel.SetActive(false);
        if (IsShowInStart)
        {
            ShowMoreApp();
        }
    }

    /// <summary>
    /// Shows the panel with one of the games, picked at random; G.more_game_url holds their links.
    /// </summary>
    public void ShowMoreApp()
    {
        // The int overload of Random.Range excludes the upper bound, so with 3 games CurrentIndex
        // is 0, 1 or 2; ClickLink reuses it.
        CurrentIndex = Random.Range(0, Games.Length);
        for (int i = 0; i < Games.Length; i++)
        {
            Games[i].SetActive(i == CurrentIndex);
        }
        MorePanel.SetActive(true);
    }
    public void ClickLink()
    {
        Application.OpenURL(G.more_game_url[CurrentIndex]);
    }
    public void CloseMorePanel()
    {
        MorePanel.SetActive(false);
        PlayerPrefsKey.MoreCloseTime = Time.time;
    }

}
