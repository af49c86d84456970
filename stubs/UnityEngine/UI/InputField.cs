// Stand-in for Unity UI (UnityEngine.UI.InputField): a stand-in that holds its text (set by the host or a test).
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public string text { get; set; } = string.Empty;
    }
}
