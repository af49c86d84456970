// Stand-in for the Flurry Analytics Unity SDK (Analytics.Flurry): a plain stand-in, nothing is sent.
// It keeps what it was asked, readable by tests through its static members.
using UnityEngine;

namespace Analytics
{
    public class Flurry : MonoSingleton<Flurry>, IAnalytics
    {
        static Flurry()
        {
            EngineHost.AddResetHook(OnReset);
        }

        /// <summary>Host: the log level last set (null until set).</summary>
        public static LogLevel? CurrentLogLevel { get; private set; }

        /// <summary>Host: the iOS key of the last StartSession (null until a session starts).</summary>
        public static string IOSApiKey { get; private set; }

        /// <summary>Host: the Android key of the last StartSession (null until a session starts).</summary>
        public static string AndroidApiKey { get; private set; }

        /// <summary>Host: how many sessions have been started.</summary>
        public static int SessionsStarted { get; private set; }

        public void SetLogLevel(LogLevel logLevel)
        {
            CurrentLogLevel = logLevel;
        }

        public void StartSession(string iOSApiKey, string androidApiKey)
        {
            IOSApiKey = iOSApiKey;
            AndroidApiKey = androidApiKey;
            SessionsStarted++;
        }

        private static void OnReset()
        {
            CurrentLogLevel = null;
            IOSApiKey = null;
            AndroidApiKey = null;
            SessionsStarted = 0;
        }
    }
}
