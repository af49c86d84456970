using UnityEngine;

/// <summary>
/// One choice of a furniture piece. The selection is saved under furniture_name, so every entry
/// needs its own name; the inspector's furniture_is_slelect holds until a choice is saved.
/// </summary>
[System.Serializable]
public class FurnitureData
{
    public string furniture_name;
    public Material furniture_material;
    public bool furniture_is_slelect;

    public void Init()
    {
        furniture_is_slelect = PlayerPrefs.GetInt(furniture_name + "FurnitureIsSelect", furniture_is_slelect ? 1 : 0) == 1;
    }

    public void SetFurnitreIsSelect(bool _value)
    {
        furniture_is_slelect = _value;
        PlayerPrefs.SetInt(furniture_name + "FurnitureIsSelect", _value ? 1 : 0);
    }
}
