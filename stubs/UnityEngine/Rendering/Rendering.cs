// Stand-in for the engine's rendering types: cameras, renderers, materials, shaders, textures, sprites and meshes.
// Nothing is drawn; the values are kept so that the code reading them sees what it set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public enum LightmapsMode { NonDirectional = 0, CombinedDirectional = 1, SeparateDirectional = 2, Single = 0, Dual = 1, Directional = 2 }

    public class Camera : Behaviour
    {
        static readonly List<Camera> s_All = new List<Camera>();
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public RenderTexture targetTexture;
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
        /// <summary>
        /// The setter ignores its value, unlike Unity, where setting aspect overrides the screen
        /// ratio. Pixel sizes come from Screen even when targetTexture is set, whereas Unity uses
        /// the texture's size.
        /// </summary>
        public float aspect { get { return (float)pixelWidth / pixelHeight; } set { } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>()) if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }



        public Matrix4x4 projectionMatrix
        {
            get
            {
                float f = 1f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
                Matrix4x4 m = Matrix4x4.zero;
                m.m00 = f / aspect; m.m11 = f;
                m.m22 = -(farClipPlane + nearClipPlane) / (farClipPlane - nearClipPlane);
                m.m23 = -2f * farClipPlane * nearClipPlane / (farClipPlane - nearClipPlane);
                m.m32 = -1f;
                return m;
            }
            // The assigned matrix is ignored, unlike Unity, which keeps using it until the
            // projection is reset.
            set { }
        }

        public Matrix4x4 worldToCameraMatrix
        {
            get { Matrix4x4 flip = Matrix4x4.identity; flip.m22 = -1f; return flip * transform.worldToLocalMatrix; }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector4 clip = projectionMatrix * (worldToCameraMatrix * new Vector4(position.x, position.y, position.z, 1f));
            float w = clip.w == 0 ? 1e-6f : clip.w;
            return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, Vector3.Dot(position - transform.position, transform.forward));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z); }

        public Ray ViewportPointToRay(Vector3 p)
        {
            float h = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f), w = h * aspect;
            Vector3 local = new Vector3((p.x * 2f - 1f) * w, (p.y * 2f - 1f) * h, 1f);
            // The ray starts at the camera's position. Unity starts it on the near clip plane.
            return new Ray(transform.position, transform.rotation * local);
        }

        public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool receiveShadows { get; set; }
        public bool castShadows { get; set; }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }

        public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); } }

        /// <summary>
        /// The shared material itself is returned, unlike Unity, which on first access replaces it
        /// with a copy owned by this renderer. Changes made here therefore reach every renderer
        /// that shares it.
        /// </summary>
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new[] { new Material((Shader)null) { name = "Default-Material" } };
                return m_Materials[0];
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials { get { if (m_Materials.Length == 0) { Material m = material; } return (Material[])m_Materials.Clone(); } set { sharedMaterials = value; } }

        /// <summary>
        /// The bounds are the position and world scale, not the mesh's extent as in Unity.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform rootBone;
        public Transform[] bones = new Transform[0];
        public Mesh sharedMesh;
        public bool updateWhenOffscreen;
        public Bounds localBounds;
        public override Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }

    public class LineRenderer : Renderer
    {
        int m_Count = 2;
        readonly List<Vector3> m_Positions = new List<Vector3> { Vector3.zero, Vector3.zero };
        public void SetVertexCount(int count) { m_Count = count; while (m_Positions.Count < count) m_Positions.Add(Vector3.zero); }
        public void SetPosition(int index, Vector3 position) { SetVertexCount(Math.Max(m_Count, index + 1)); m_Positions[index] = position; }
    }

    public class TrailRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        /// <summary>
        /// mesh and sharedMesh are the same field, unlike Unity, whose mesh getter gives a
        /// per-object copy.
        /// </summary>
        public Mesh mesh;
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public class Mesh : Object
    {
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, float> s_Globals = new Dictionary<string, float>();
        public static int globalMaximumLOD { get; set; } = int.MaxValue;

        /// <summary>
        /// Any name yields a shader, created on first request. Unity returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (!s_Shaders.TryGetValue(name, out s)) s_Shaders[name] = s = new Shader { name = name };
            return s;
        }

        public static void SetGlobalFloat(string name, float value) { s_Globals[name] = value; }
    }

    public class Material : Object
    {
        [SerializeField] Shader m_Shader;
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();

        public Material(Shader shader) { m_Shader = shader; }
        public Material(Material source) { m_Shader = source.m_Shader; name = source.name; foreach (var p in source.m_Props) m_Props[p.Key] = p.Value; }
        public Material(string contents) { }
        internal Material() { }

        public Shader shader { get { return m_Shader; } set { m_Shader = value; } }

        T Get<T>(string name, T fallback) { object v; return m_Props.TryGetValue(name, out v) && v is T ? (T)v : fallback; }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        /// <summary>
        /// This is always true here. Unity answers from the shader's properties.
        /// </summary>
        public bool HasProperty(string name) { return true; }
        public bool HasProperty(int id) { return true; }
        public void SetFloat(string name, float value) { m_Props[name] = value; }
        /// <summary>
        /// The id is stored as its decimal text, so it never matches the same property set by name.
        /// In Unity, an id from Shader.PropertyToID and its name address one property.
        /// </summary>
        public void SetFloat(int id, float value) { m_Props[id.ToString()] = value; }
        public void SetColor(string name, Color value) { m_Props[name] = value; }
        public void SetColor(int id, Color value) { m_Props[id.ToString()] = value; }
        public void SetVector(string name, Vector4 value) { m_Props[name] = value; }
        public void SetTexture(string name, Texture value) { m_Props[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetTextureOffset(string name, Vector2 value) { m_Props[name + "_ST_offset"] = value; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_ST_offset", Vector2.zero); }
        public void SetTextureScale(string name, Vector2 value) { m_Props[name + "_ST_scale"] = value; }
        public Vector2 GetTextureScale(string name) { return Get(name + "_ST_scale", Vector2.one); }
    }

    public class Texture : Object
    {
        [SerializeField] internal int m_Width = 2, m_Height = 2;
        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
        internal Texture2D() { }
        Color[] Pixels { get { return m_Pixels ?? (m_Pixels = new Color[m_Width * m_Height]); } }
        /// <summary>
        /// Out-of-range coordinates give Color.clear here. Unity clamps or repeats them according
        /// to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < m_Width && y < m_Height ? Pixels[y * m_Width + x] : Color.clear; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; this.depth = depth; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
        internal RenderTexture() { }
        public int depth { get; set; }
        public void Release() { }
    }

    public sealed class Sprite : Object
    {
        [SerializeField] Texture2D m_Texture;
        [SerializeField] Rect m_Rect = new Rect(0, 0, 2, 2);
        [SerializeField] Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        [SerializeField] float m_PixelsPerUnit = 100f;
        [SerializeField] Vector4 m_Border;

        public Texture2D texture { get { return m_Texture; } }
        public Rect rect { get { return m_Rect; } }
        public Rect textureRect { get { return m_Rect; } }
        public Vector2 pivot { get { return m_Pivot; } }
        public float pixelsPerUnit { get { return m_PixelsPerUnit; } }
        public Vector4 border { get { return m_Border; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { m_Texture = texture, m_Rect = rect, m_Pivot = pivot, m_PixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
        }

    }

    public class Light : Behaviour
    {
    }

    public sealed class LensFlare : Behaviour
    {
    }

    public class LODGroup : Component
    {
        public void ForceLOD(int index) { }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static float flareFadeSpeed { get; set; } = 3f;
        public static float flareStrength { get; set; } = 1f;
        public static float haloStrength { get; set; } = 0.5f;
    }


    public static class LightmapSettings
    {
        public static LightmapsMode lightmapsMode { get; set; }
    }



    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }


    public class GUIStyle
    {
        public GUIStyle() { }
        /// <summary>
        /// The other style is ignored, unlike Unity, which copies its settings.
        /// </summary>
        public GUIStyle(GUIStyle other) { }
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState { public Color textColor; public Texture2D background; }


    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawTexture(Rect position, Texture image) { }
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
    }


}
