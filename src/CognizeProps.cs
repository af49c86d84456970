using UnityEngine;

/// <summary>
/// One weather's props, under this object. SetItem shows them and hides the other weathers'.
/// </summary>
public class CognizeProps : MonoBehaviour
{
    public void SetItem()
    {
        foreach (CognizeProps props in FindObjectsOfType(typeof(CognizeProps)))
        {
            props.gameObject.SetActive(false);
        }
        gameObject.SetActive(true);
    }
}
