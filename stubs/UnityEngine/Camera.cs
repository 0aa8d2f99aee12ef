// Stand-in for Unity's Camera and RectTransformUtility (UnityEngine): Camera.main and a simple fixed projection.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        // Screen pixels per world unit of the stand-in's projection (a 10-unit-high orthographic view).
        const float PixelsPerUnit = 1920f / 10f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in World.Objects)
                {
                    if (go.m_Destroyed || go.tag != "MainCamera" || !go.activeInHierarchy)
                        continue;
                    foreach (Component c in go.m_Components)
                        if (c is Camera cam && !cam.m_Destroyed && cam.enabled)
                            return cam;
                }
                return null;
            }
        }

        // The point in the camera's frame, scaled to pixels around the screen centre; z is the depth.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(Screen.width / 2f + p.x * PixelsPerUnit, Screen.height / 2f + p.y * PixelsPerUnit, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit, (position.y - Screen.height / 2f) / PixelsPerUnit, position.z);
            return transform.position + transform.rotation * p;
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null)
                return new Vector2(worldPoint.x, worldPoint.y);
            return cam.WorldToScreenPoint(worldPoint);
        }
    }
}
