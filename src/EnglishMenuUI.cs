using UnityEngine;

/// <summary>
/// The English lesson's menu: a background per letter, shown once an item of that letter is
/// collected.
/// </summary>
public class EnglishMenuUI : MonoBehaviour
{
    public static EnglishMenuUI main;

    // Children named after their letters, "A" to "Z".
    public Transform letterBgs;

    void Awake()
    {
        main = this;
    }

    public void setLetterBg(string itemName)
    {
        letterBgs.Find(itemName.Substring(0, 1).ToUpper()).gameObject.SetActive(true);
    }
}
