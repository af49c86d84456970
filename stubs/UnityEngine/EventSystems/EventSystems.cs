// Stand-in for Unity UI's event system (UnityEngine.EventSystems.UIBehaviour, EventSystem, EventTrigger,
// EventTriggerType, AbstractEventData, BaseEventData): plain; pointer events come from the host
// (EngineHost.Click, EngineHost.Pointer) and "pointer over UI" from EngineHost.PointerOverUI.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }

    public abstract class AbstractEventData
    {
    }

    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public enum EventTriggerType
    {
        PointerClick = 4,
        Drag = 5,
        BeginDrag = 13,
        EndDrag = 14
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem instance;

        /// <summary>One event system, kept outside the scene.</summary>
        public static EventSystem current
        {
            get
            {
                // Always makes one on first use, where Unity's EventSystem.current is null while
                // no event system exists.
                if (instance == null)
                {
                    instance = (EventSystem)new GameObject("EventSystem", false).AddComponent(typeof(EventSystem));
                }
                return instance;
            }
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            // pointerId is ignored and one host flag answers for every pointer, where Unity asks
            // about that pointer.
            return EngineHost.PointerOverUI;
        }

        internal static void ResetCurrent()
        {
            instance = null;
        }
    }

    public class EventTrigger : MonoBehaviour
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        [SerializeField]
        private List<Entry> entries = new List<Entry>();

        public List<Entry> triggers
        {
            get { return entries; }
        }
    }
}
