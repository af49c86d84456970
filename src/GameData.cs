using System;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// A category groups levels under one name, description and icon.
/// </summary>
[Serializable]
public class CategoryInfo
{
    public string name;
    public string description;
    public UnityEngine.Sprite icon;
    public List<LevelInfo> levelInfos;
}

[Serializable]
public class LevelInfo
{
    /// <summary>
    /// The words that make up one level.
    /// </summary>
    public string[] words;
}

/// <summary>
/// The sound and music settings; SettingManager restores them from PlayerPrefs.
/// </summary>
public static class GameData
{
    public static bool Sound_state = true;
    public static bool Music_state = true;
}
