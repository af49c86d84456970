using UnityEngine;

/// <summary>
/// The tutorial. instance is set only while the guide is in the scene; each step shows its own hint
/// and hides the other.
/// </summary>
public class UIGuide : MonoBehaviour
{
    public static UIGuide instance;
    public GameObject kitchenroom_step;
    public GameObject bathroom_step;

    void Awake()
    {
        instance = this;
    }

    public void kitchenroomStep1()
    {
        bathroom_step.SetActive(false);
        kitchenroom_step.SetActive(true);
    }

    public void BathroomStep1()
    {
        kitchenroom_step.SetActive(false);
        bathroom_step.SetActive(true);
    }
}
