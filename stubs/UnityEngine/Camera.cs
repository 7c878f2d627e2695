// Stand-in for the game engine's API (UnityEngine), headless: cameras and one projection model for screen <-> world.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float depth;
        public int cullingMask = -1;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in World.Objects)
                    if (go.activeInHierarchy)
                        foreach (Component c in go.components)
                            if (c is Camera cam && cam.enabled && !cam.destroyed)
                            {
                                if (go.tag == "MainCamera")
                                    return cam;
                                // Unity's Camera.main returns null when no enabled camera is
                                // tagged MainCamera; here the first enabled camera found is used
                                // instead.
                                if (first == null)
                                    first = cam;
                            }
                return first;
            }
        }

        public static Camera mainCamera
        {
            get { return main; }
        }

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
        }

        public float aspect
        {
            get
            {
                Rect p = pixelRect;
                return p.height == 0f ? 1f : p.width / p.height;
            }
        }

        // Half the view's height at distance 1 (perspective) or in world units (orthographic).
        float HalfHeight(float z)
        {
            return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(local.z);
            Rect p = pixelRect;
            float nx = h == 0f ? 0f : local.x / (h * aspect), ny = h == 0f ? 0f : local.y / h;
            return new Vector3(p.x + (nx + 1f) * 0.5f * p.width, p.y + (ny + 1f) * 0.5f * p.height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect p = pixelRect;
            float nx = (position.x - p.x) / p.width * 2f - 1f, ny = (position.y - p.y) / p.height * 2f - 1f;
            float h = HalfHeight(position.z);
            Vector3 local = new Vector3(nx * h * aspect, ny * h, position.z);
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(near, orthographic ? transform.forward : near - transform.position);
        }
    }
}
