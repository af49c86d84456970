using UnityEngine;

/// <summary>
/// The Dalmatian build's weather effects, closed indoors by UIHUD.
/// </summary>
public class CongnizeWeatherDal : MonoBehaviour
{
    public GameObject[] weathers;

    public void CloseWeather()
    {
        foreach (GameObject _weather in weathers)
        {
            _weather.SetActive(false);
        }
    }
}
