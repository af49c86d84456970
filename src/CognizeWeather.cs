/*
 * Steps through five weather types by a 1-based index, telling weatherCol which type is on and
 * showing the matching Props entry. Props therefore needs five entries, with Props[0] for type 1.
 * Start shows Props[0] without calling weatherCol.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CognizeWeather : MonoBehaviour
{

    public GameObject ItemSelectPanel;
    

    public GameObject BackButton;

    public Weather_Controller weatherCol;
    public CognizeProps[] Props;

    const int TOTAL_WEATHER_TYPE = 5;
    int CurrentWeatherIndex = 1;

    void Start()
    {
        Props[0].SetItem();
    }

    public void positiveCarIndex()
    {
        if (UICognizeInfo.Instance().UISinglePanel.activeSelf)
        {
            UICognizeInfo.Instance().StopSpeak();
        }
        // Wraps 5 back to 1; negativeCarIndex wraps 1 to 5.
        CurrentWeatherIndex++;
        if (CurrentWeatherIndex > TOTAL_WEATHER_TYPE)
        {
            CurrentWeatherIndex = 1;
        }
        weatherCol.CheckIfWeatherTypeIsOn(CurrentWeatherIndex);
        Props[CurrentWeatherIndex - 1].SetItem();
    }

    public void negativeCarIndex()
    {
        if (UICognizeInfo.Instance().UISinglePanel.activeSelf)
        {
            UICognizeInfo.Instance().StopSpeak();
        }
        CurrentWeatherIndex--;
        if (CurrentWeatherIndex < 1)
        {
            CurrentWeatherIndex = TOTAL_WEATHER_TYPE;
        }
        weatherCol.CheckIfWeatherTypeIsOn(CurrentWeatherIndex);
        Props[CurrentWeatherIndex - 1].SetItem();
    }



    public void BackToSelect()
    {
        if (UICognizeInfo.Instance().UISinglePanel.activeSelf)
        {
            UICognizeInfo.Instance().StopSpeak();
        }
        // Only hides the back button; the weather and props are left as they are.
        BackButton.SetActive(false);
    }

   
}
