using UnityEngine;

/// <summary>
/// The folder the zoo photos are saved in, with a trailing slash because the file name is
/// appended directly.
/// </summary>
public static class ScreenShotPath
{
    public static string persistentDataPath
    {
        get { return Application.dataPath + "/ScreenShot/"; }
    }
}
