// Stand-in for the engine's physics: colliders and rigidbodies keep their values; raycasts and overlaps test against
// the colliders' world bounds; nothing is simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }


    public struct LayerMask
    {
        static readonly string[] s_Names = new string[32];

        static LayerMask()
        {
            string[] builtin = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
            for (int i = 0; i < builtin.Length; i++) s_Names[i] = builtin[i];
            // The game's own layers, by the names its code asks for.
            string[] game = { "Characters", "DeadCharacters", "FatalityCharacter", "FreeProjectile", "Ground", "WeaponIngame", "WeaponPreview", "Birds" };
            for (int i = 0; i < game.Length; i++) s_Names[8 + i] = game[i];
        }

        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }


        /// <summary>
        /// Names come from the fixed table above, unlike Unity, which reads layer names from the
        /// project's tag manager, so a layer added only there gives -1 here.
        /// </summary>
        public static int NameToLayer(string layerName) { return Array.IndexOf(s_Names, layerName); }

    }

    public class PhysicMaterial : Object
    {
        public PhysicMaterial() { }
        public PhysicMaterial(string name) { this.name = name; }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger;
        public PhysicMaterial sharedMaterial;
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        /// <summary>
        /// Only position and scale are applied and rotation is ignored, unlike Unity, whose bounds
        /// enclose the rotated shape. A SphereCollider here also scales per axis, where Unity
        /// scales the radius by the largest axis.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, LocalSize);
                return new Bounds(transform.TransformPoint(LocalCenter), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }


    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return Vector3.one * radius * 2f; } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;
        internal override Vector3 LocalCenter { get { return center; } }

        internal override Vector3 LocalSize
        {
            get { Vector3 s = Vector3.one * radius * 2f; s[direction] = Mathf.Max(height, radius * 2f); return s; }
        }
    }




    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public bool detectCollisions = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public RigidbodyInterpolation interpolation;
        public RigidbodyConstraints constraints;
    }

    public class Joint : Component
    {
    }

    public class FixedJoint : Joint { }

    [Serializable]

    public class CharacterJoint : Joint
    {
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
    }

    public class Collision
    {
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;
        public const int AllLayers = -1;
        static readonly HashSet<int> s_Ignored = new HashSet<int>();

        public static float minPenetrationForPenalty { get; set; } = 0.01f;
        public static bool queriesHitTriggers { get; set; } = true;

        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            int key = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
            if (ignore) s_Ignored.Add(key); else s_Ignored.Remove(key);
        }


        /// <summary>
        /// A ray that starts inside a box gets d == 0 and counts as a hit with normal -direction.
        /// Unity's raycasts do not detect a collider that contains the ray's origin.
        /// </summary>
        internal static RaycastHit Hit(Collider c, Ray ray, float d)
        {
            Vector3 p = ray.GetPoint(d);
            Bounds b = c.bounds;
            Vector3 n = Vector3.zero, rel = p - b.center, e = b.extents;
            float best = -1;
            for (int i = 0; i < 3; i++)
            {
                float f = e[i] > 0 ? Mathf.Abs(rel[i]) / e[i] : 0;
                if (f > best) { best = f; n = Vector3.zero; n[i] = Mathf.Sign(rel[i]); }
            }
            return new RaycastHit { m_Collider = c, point = p, normal = d == 0 ? -ray.direction : n, distance = d };
        }

        /// <summary>
        /// The ray is tested against the axis-aligned bounds rather than the collider's shape, as
        /// Unity does, so spheres and capsules are hit at their box corners.
        /// </summary>
        static List<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0 || (c.isTrigger && !queriesHitTriggers)) continue;
                float d;
                if (c.bounds.IntersectRay(ray, out d) && d <= maxDistance) hits.Add(Hit(c, ray, d));
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = Cast(ray, maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
            return hits.Count > 0;
        }

        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Raycast(ray, out h, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Raycast(new Ray(origin, direction), out h, maxDistance, layerMask); }

        /// <summary>
        /// Results are sorted nearest first here. Unity gives no order for RaycastAll.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return Cast(ray, maxDistance, layerMask).ToArray(); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return RaycastAll(new Ray(origin, direction), maxDistance, layerMask); }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(start, end - start), out hitInfo, (end - start).magnitude, layerMask);
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Linecast(start, end, out h, layerMask); }

        /// <summary>
        /// Triggers are included whatever queriesHitTriggers says, unlike Unity, which by default
        /// follows that setting.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.SqrDistance(position) <= radius * radius) list.Add(c);
            return list.ToArray();
        }


    }
}
