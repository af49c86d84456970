// Stand-in for Unity's engine (UnityEngine.Camera): a stand-in with one plain fixed mapping; no rendering.
// Mapping (the camera's rotation is ignored): screen pixel (Screen.width / 2, Screen.height / 2) is the camera's
// x/y; 100 pixels per world unit; screen z is the distance along +z from the camera. ScreenPointToRay starts at
// the camera's position offset by the screen point and points along +z.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private const float PixelsPerUnit = 100f;

        /// <summary>The first enabled Camera on an active GameObject tagged "MainCamera", or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Object found in FindObjectsOfType(typeof(Camera)))
                {
                    Camera camera = (Camera)found;
                    if (camera.enabled && camera.gameObject.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 origin = transform.position;
            return new Vector3(
                (position.x - origin.x) * PixelsPerUnit + Screen.width / 2f,
                (position.y - origin.y) * PixelsPerUnit + Screen.height / 2f,
                position.z - origin.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 origin = transform.position;
            return new Vector3(
                origin.x + (position.x - Screen.width / 2f) / PixelsPerUnit,
                origin.y + (position.y - Screen.height / 2f) / PixelsPerUnit,
                origin.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f)), new Vector3(0f, 0f, 1f));
        }
    }
}
