// Stand-in for the Dialogue System for Unity (PixelCrushers.DialogueSystem.DialogueDebug): its log switches.
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class DialogueDebug
    {
        static DialogueDebug()
        {
            EngineHost.AddResetHook(SetDefaults);
            SetDefaults();
        }

        /// <summary>Default false; the host may set it.</summary>
        public static bool LogInfo { get; set; }

        /// <summary>Default true; the host may set it.</summary>
        public static bool LogWarnings { get; set; }

        /// <summary>Default "Dialogue System".</summary>
        public static string Prefix { get; set; }

        private static void SetDefaults()
        {
            LogInfo = false;
            LogWarnings = true;
            Prefix = "Dialogue System";
        }
    }
}
