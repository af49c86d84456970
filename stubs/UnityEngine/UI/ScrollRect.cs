// Stand-in for Unity UI (UnityEngine.UI.ScrollRect): a stand-in; nothing scrolls by itself, so there is no
// movement to stop.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public void StopMovement()
        {
        }
    }
}
