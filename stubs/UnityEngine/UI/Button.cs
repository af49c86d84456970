// Stand-in for Unity UI (UnityEngine.UI.Button): a stand-in; EngineHost.Click invokes onClick when the button is
// enabled and interactable.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        // Created on first use, so a clone made by Instantiate does not share its original's listeners.
        private ButtonClickedEvent clickedEvent;

        public ButtonClickedEvent onClick
        {
            get
            {
                if (clickedEvent == null)
                {
                    clickedEvent = new ButtonClickedEvent();
                }
                return clickedEvent;
            }
        }
    }
}
