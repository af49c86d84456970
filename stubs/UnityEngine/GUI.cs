// Stand-in for Unity's engine (UnityEngine.GUI): a stand-in immediate-mode GUI; nothing is drawn. Controls return
// the host's input (EngineHost.GuiClick, GuiPress, GuiType), which lasts until the end of the next OnGUI pass
// and goes to the first control that matches it. Labels drawn in a pass are kept for EngineHost.GuiLabels.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUI
    {
        private static GUISkin currentSkin;
        private static bool hasClick;
        private static Vector2 clickPoint;
        private static string pressText;
        private static bool hasTyping;
        private static Vector2 typePoint;
        private static string typedText;
        private static List<string> drawnLabels = new List<string>();
        private static List<string> lastLabels = new List<string>();

        static GUI()
        {
            EngineHost.AddFrameHook(EndPass);
            EngineHost.AddResetHook(delegate
            {
                currentSkin = null;
                matrix = default(Matrix4x4);
                hasClick = false;
                pressText = null;
                hasTyping = false;
                typedText = null;
                drawnLabels = new List<string>();
                lastLabels = new List<string>();
            });
        }

        public static Matrix4x4 matrix { get; set; }

        public static GUISkin skin
        {
            get
            {
                if (currentSkin == null)
                {
                    currentSkin = new GUISkin();
                }
                return currentSkin;
            }
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        /// <summary>True when the host clicked inside position, or pressed a button with this text.</summary>
        public static bool Button(Rect position, string text)
        {
            if (hasClick && position.Contains(clickPoint))
            {
                hasClick = false;
                return true;
            }
            return Pressed(text);
        }

        public static void Label(Rect position, string text)
        {
            drawnLabels.Add(text);
        }

        /// <summary>The text the host typed into this field's rect, else text unchanged.</summary>
        public static string TextField(Rect position, string text)
        {
            if (hasTyping && position.Contains(typePoint))
            {
                hasTyping = false;
                return typedText;
            }
            return text;
        }

        internal static bool Pressed(string text)
        {
            if (pressText != null && pressText == text)
            {
                pressText = null;
                return true;
            }
            return false;
        }

        internal static void AddLabel(string text)
        {
            drawnLabels.Add(text);
        }

        internal static void HostClick(Vector2 point)
        {
            hasClick = true;
            clickPoint = point;
        }

        internal static void HostPress(string text)
        {
            pressText = text;
        }

        internal static void HostType(Vector2 point, string text)
        {
            hasTyping = true;
            typePoint = point;
            typedText = text;
        }

        internal static IReadOnlyList<string> LastLabels
        {
            get { return lastLabels; }
        }

        // Frame hook (after OnGUI): the pass is over, so one-shot input is dropped and its labels become the last.
        private static void EndPass()
        {
            hasClick = false;
            pressText = null;
            hasTyping = false;
            typedText = null;
            lastLabels = drawnLabels;
            drawnLabels = new List<string>();
        }
    }
}
