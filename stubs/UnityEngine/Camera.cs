// Stand-in for Unity's Camera: keeps its settings and maps screen, viewport and world points orthographically.
using System.Collections.Generic;

namespace UnityEngine
{
    /// Draws nothing. Points map as an orthographic camera over Screen.width x Screen.height.
    public class Camera : Behaviour
    {
        /// <summary>
        /// Defaults to true here, where a new Unity camera is perspective; the point and ray
        /// mappings below ignore this flag, fieldOfView and the clip planes' effect on projection,
        /// and always map orthographically over orthographicSize and aspect.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        /// The first enabled camera tagged "MainCamera", or null.
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras)
                    if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> l = new List<Camera>();
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled) l.Add(c);
                l.Sort((a, b) => a.depth.CompareTo(b.depth));
                return l.ToArray();
            }
        }

        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
        public float pixelWidth { get { return rect.width * Screen.width; } }
        public float pixelHeight { get { return rect.height * Screen.height; } }
        public float aspect { get { return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; } }

        private Vector3 Position { get { return transform != null ? transform.position : Vector3.zero; } }
        private Quaternion Rotation { get { return transform != null ? transform.rotation : Quaternion.identity; } }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 local = new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
            return Position + Rotation * local;
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 local = Quaternion.Inverse(Rotation) * (w - Position);
            return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 s)
        {
            Rect p = pixelRect;
            return new Vector3((s.x - p.x) / p.width, (s.y - p.y) / p.height, s.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 v)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
        public Vector3 WorldToScreenPoint(Vector3 w) { return ViewportToScreenPoint(WorldToViewportPoint(w)); }

        /// A ray from the near plane along the camera's forward.
        public Ray ViewportPointToRay(Vector3 v)
        {
            return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), Rotation * Vector3.forward);
        }
        public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
    }
}
