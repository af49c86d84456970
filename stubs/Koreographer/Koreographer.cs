// Stand-in for Koreographer (SonicBloom.Koreo.Koreographer): a working replacement.
// Each Update, every loaded Koreography fires the events its AudioSource's play position has passed since the last
// Update, to the callbacks registered for the event's track ID. Instance is the first Koreographer awoken, else a new
// GameObject "Koreographer" with one.
using System.Collections.Generic;
using UnityEngine;

namespace SonicBloom.Koreo
{
    public class Koreographer : MonoBehaviour
    {
        private static Koreographer instance;

        private List<Koreography> koreographies = new List<Koreography>();
        private Dictionary<string, List<KoreographyEventCallback>> callbacks = new Dictionary<string, List<KoreographyEventCallback>>();

        public static Koreographer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("Koreographer").AddComponent<Koreographer>();
                }
                return instance;
            }
        }

        /// <summary>Host: adds a Koreography; GetKoreographyAtIndex counts in load order.</summary>
        public void LoadKoreography(Koreography koreography)
        {
            koreographies.Add(koreography);
        }

        public Koreography GetKoreographyAtIndex(int index)
        {
            return index >= 0 && index < koreographies.Count ? koreographies[index] : null;
        }

        public void RegisterForEvents(string eventID, KoreographyEventCallback callback)
        {
            List<KoreographyEventCallback> list;
            if (!callbacks.TryGetValue(eventID, out list))
            {
                list = new List<KoreographyEventCallback>();
                callbacks.Add(eventID, list);
            }
            list.Add(callback);
        }

        internal void Raise(string eventID, KoreographyEvent koreoEvent)
        {
            List<KoreographyEventCallback> list;
            if (callbacks.TryGetValue(eventID, out list))
            {
                foreach (KoreographyEventCallback callback in list.ToArray())
                {
                    callback(koreoEvent);
                }
            }
        }

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
        }

        private void Update()
        {
            foreach (Koreography koreography in koreographies.ToArray())
            {
                if (koreography != null)
                {
                    koreography.Advance(this);
                }
            }
        }
    }
}
