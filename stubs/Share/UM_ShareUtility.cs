// Stand-in for Stan's Assets Ultimate Mobile share utility (UM_ShareUtility): a plain stand-in, nothing is shared.
// It keeps what it was asked to share, readable by tests.
using System.Collections.Generic;
using UnityEngine;

public static class UM_ShareUtility
{
    /// <summary>Host: one share request as it was asked for.</summary>
    public sealed class SharedMedia
    {
        public string Caption { get; internal set; }
        public string Message { get; internal set; }
        public Texture2D Texture { get; internal set; }
    }

    private static readonly List<SharedMedia> shared = new List<SharedMedia>();

    static UM_ShareUtility()
    {
        EngineHost.AddResetHook(shared.Clear);
    }

    /// <summary>Host: every ShareMedia request, in order.</summary>
    public static IReadOnlyList<SharedMedia> Shared
    {
        get { return shared; }
    }

    public static void ShareMedia(string caption, string message, Texture2D texture)
    {
        shared.Add(new SharedMedia { Caption = caption, Message = message, Texture = texture });
    }
}
