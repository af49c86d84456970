// Stand-in for Unity's engine (UnityEngine.SkinnedMeshRenderer): a stand-in that keeps blend shape weights;
// no rendering.
using System.Collections.Generic;

namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        // Created on first use, so a clone made by Instantiate does not share its original's weights.
        private Dictionary<int, float> weights;

        public void SetBlendShapeWeight(int index, float value)
        {
            if (weights == null)
            {
                weights = new Dictionary<int, float>();
            }
            weights[index] = value;
        }

        /// <summary>The weight last set for the blend shape (0 when never set).</summary>
        public float GetBlendShapeWeight(int index)
        {
            float value;
            return weights != null && weights.TryGetValue(index, out value) ? value : 0f;
        }
    }
}
