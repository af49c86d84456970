// Stand-in for the Dialogue System for Unity (PixelCrushers.DialogueSystem.Tools): object lookup by name.
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class Tools
    {
        /// <summary>The first scene GameObject with that name, inactive ones included; null if none (or str is empty).</summary>
        public static GameObject GameObjectHardFind(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            // GameObject.Find sees active objects only, so this walks the engine's list of scene objects.
            foreach (GameObject go in GameObject.scene)
            {
                if (go != null && go.name == str)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
