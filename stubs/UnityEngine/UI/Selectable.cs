// Stand-in for Unity UI (UnityEngine.UI.Selectable): a stand-in that holds whether it is interactable.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }
}
