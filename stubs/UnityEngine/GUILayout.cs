// Stand-in for Unity's engine (UnityEngine.GUILayout): a stand-in automatic-layout GUI; nothing is laid out or
// drawn. A Button returns true when the host pressed a button with its text (EngineHost.GuiPress); other
// controls return the value they were given.
namespace UnityEngine
{
    public class GUILayout
    {
        public static void BeginArea(Rect screenRect)
        {
        }

        public static void EndArea()
        {
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void Box(string text, params GUILayoutOption[] options)
        {
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.Pressed(text);
        }

        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            return value;
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.AddLabel(text);
        }

        public static string TextArea(string text, params GUILayoutOption[] options)
        {
            return text;
        }

        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption();
        }
    }
}
