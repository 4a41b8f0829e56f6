// Stand-in for the Unity engine (no registry serves it): the camera's view, its frustum, box
// colliders and rays, computed for real; nothing rendered.
using System;

namespace UnityEngine
{
    // Looks along its transform's forward axis.
    public class Camera : Component
    {
        public float fieldOfView = 60f;
        public float aspect = 1f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float[] layerCullDistances = new float[32];
        public bool layerCullSpherical;

        // x and y run 0..1 across the view from the lower left; z is the distance ahead of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            double height = Math.Tan(fieldOfView * Math.PI / 360) * local.z;
            return new Vector3((float)(0.5 + 0.5 * local.x / (height * aspect)), (float)(0.5 + 0.5 * local.y / height), local.z);
        }
    }

    public static class GeometryUtility
    {
        // Left, right, bottom, top, near and far, each facing inward.
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform t = camera.transform;
            float v = MathF.Tan(camera.fieldOfView * MathF.PI / 360f), h = v * camera.aspect;
            Plane Side(float x, float y, float z, float depth)
            {
                var normal = new Vector3(x, y, z);
                return new Plane(t.rotation * (normal * (1 / normal.magnitude)), t.position + t.rotation * (Vector3.forward * depth));
            }
            return new[] { Side(1, 0, h, 0), Side(-1, 0, h, 0), Side(0, 1, v, 0), Side(0, -1, v, 0),
                Side(0, 0, 1, camera.nearClipPlane), Side(0, 0, -1, camera.farClipPlane) };
        }

        // True unless the box lies wholly behind one of the planes.
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            Vector3 e = bounds.extents;
            foreach (Plane p in planes)
            {
                Vector3 n = p.normal;
                float reach = Math.Abs(n.x) * e.x + Math.Abs(n.y) * e.y + Math.Abs(n.z) * e.z;
                if (Vector3.Dot(n, bounds.center) + p.distance + reach < 0)
                    return false;
            }
            return true;
        }
    }

    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        public Bounds bounds => new Bounds(transform.position + center, size);
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        // Tests the ray against the box collider of every active object; the nearest hit wins.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction * (1 / direction.magnitude);
            float nearest = float.PositiveInfinity;
            foreach (GameObject go in GameObject.scene)
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (!go.activeInHierarchy || box == null)
                    continue;
                Bounds b = box.bounds;
                float enter = 0, exit = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter <= maxDistance && enter < nearest)
                {
                    nearest = enter;
                    hitInfo.transform = go.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }
}
