// Stand-in for a weather-effects plug-in (Weather_Controller): keeps which weather type is switched on; renders nothing.
using UnityEngine;

public class Weather_Controller : MonoBehaviour
{
    /// <summary>The weather type switched on last (0 before any).</summary>
    public int CurrentWeatherType { get; private set; }

    /// <summary>Switches the shown weather to that type (the others go off).</summary>
    public void CheckIfWeatherTypeIsOn(int weatherType)
    {
        CurrentWeatherType = weatherType;
    }
}
