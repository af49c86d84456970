// Stand-in for Unity's engine (UnityEngine.Renderer): a stand-in that holds its material; no rendering.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material currentMaterial;

        /// <summary>The renderer's material; a blank one is made on first read when none was set.</summary>
        public Material material
        {
            get
            {
                if (currentMaterial == null)
                {
                    currentMaterial = new Material();
                }
                return currentMaterial;
            }
            set { currentMaterial = value; }
        }
    }
}
