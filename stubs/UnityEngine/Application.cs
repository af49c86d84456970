// Stand-in for Unity's engine (UnityEngine.Application): plain; names come from EngineHost.ProductName and
// EngineHost.Identifier, and dataPath is the folder the build copies the game's Resources data into.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        public static string identifier
        {
            get { return EngineHost.Identifier; }
        }

        public static string productName
        {
            get { return EngineHost.ProductName; }
        }

        public static int targetFrameRate { get; set; }

        // No browser here: the URL is kept for the host.
        public static void OpenURL(string url)
        {
            EngineHost.OpenedURL = url;
        }
    }
}
