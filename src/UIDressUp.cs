/*
 * Buttons for the dress preview. Each forwards to PlayerDressUp and then refreshes the dress name
 * and the current-or-confirm buttons; closing loads LastSceneName.
 */
using UnityEngine;

public class UIDressUp : MonoBehaviour
{
    public static string LastSceneName = "GameScene";

    public PlayerDressUp playerdress;
    public GameObject downpanel;
    public UILabel dress_name;
    public GameObject current;
    public GameObject sure;

    void Start()
    {
        // Delayed so that PlayerDressUp.Start has already loaded the saved index before the name
        // is read.
        Invoke("ChangeUI", 0.5f);
    }

    public void ButtonLeft()
    {
        playerdress.ChangeDressLeft();
        ChangeUI();
    }

    public void ButtonRight()
    {
        playerdress.ChangeDressRight();
        ChangeUI();
    }

    /// <summary>
    /// After saving, the preview matches the saved index, so current shows and sure hides.
    /// </summary>
    public void ButtonSure()
    {
        playerdress.ChangeDressSure();
        ChangeUI();
    }

    private void ChangeUI()
    {
        downpanel.SetActive(true);
        dress_name.text = playerdress.GetDressName();
        if (playerdress.GetIsCurrentDress())
        {
            current.SetActive(true);
            sure.SetActive(false);
        }
        else
        {
            current.SetActive(false);
            sure.SetActive(true);
        }
    }

    public void ButtonClose()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(LastSceneName);
    }

}
