// Stand-in for Unity's renderers, materials, meshes, textures, text assets and particles: they keep state and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Unlike Unity's Shader.Find, which returns null for a shader name it cannot find, this
        /// stub always returns a new Shader carrying the requested name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// Reads the size from a PNG header when there is one.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
            // Any non-empty data returns true here, and only a PNG header changes the size. Unity
            // decodes the image and returns false when the data cannot be read as an image.
            return true;
        }
        /// <summary>
        /// Empty body: Unity's Apply uploads the texture's pixel changes to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class TextAsset : Object
    {
        private string m_Text = "";
        private byte[] m_Bytes;

        /// Set by the resource loader from the asset's "text".
        public string text { get { return m_Text; } set { m_Text = value ?? ""; m_Bytes = null; } }
        public byte[] bytes { get { return m_Bytes ?? (m_Bytes = System.Text.Encoding.UTF8.GetBytes(m_Text)); } set { m_Bytes = value; } }
        public override string ToString() { return m_Text; }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();

        public Shader shader;

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            foreach (KeyValuePair<string, object> p in source.m_Props) m_Props[p.Key] = p.Value;
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        private T Get<T>(string key, T def) { return m_Props.TryGetValue(key, out object v) && v is T t ? t : def; }
        public void SetColor(string propertyName, Color value) { m_Props[propertyName] = value; }
        public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
        public void SetFloat(string propertyName, float value) { m_Props[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetTexture(string propertyName, Texture value) { m_Props[propertyName] = value; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_Props[propertyName + "_ST.offset"] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_ST.offset", Vector2.zero); }
        public void SetTextureScale(string propertyName, Vector2 scale) { m_Props[propertyName + "_ST.scale"] = scale; }
        public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "_ST.scale", Vector2.one); }
    }

    /// Keeps its materials; reading material gives the renderer its own copy, as Unity does.
    public class Renderer : Behaviour
    {
        [SerializeField] private Material[] m_Materials = new Material[0];
        private bool m_Instanced;

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; m_Instanced = false; }
        }
        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; m_Instanced = false; }
        }
        public Material material
        {
            get { return materials[0]; }
            set { sharedMaterial = value; m_Instanced = true; }
        }
        public Material[] materials
        {
            get
            {
                if (m_Materials.Length == 0) m_Materials = new Material[] { new Material() };
                if (!m_Instanced)
                {
                    for (int i = 0; i < m_Materials.Length; i++)
                        m_Materials[i] = m_Materials[i] != null ? new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" } : new Material();
                    m_Instanced = true;
                }
                return (Material[])m_Materials.Clone();
            }
            set { sharedMaterials = value; m_Instanced = true; }
        }

        /// <summary>
        /// The box has zero size at the transform's position. Unity's Renderer.bounds is the
        /// world-space box that encloses the rendered geometry.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero); } }
        /// Seen by a camera: here, whenever it is on and its object is active.
        public bool isVisible { get { return isActiveAndEnabled; } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform[] bones = new Transform[0];
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[0];

        public void SetVertexCount(int count) { Array.Resize(ref m_Positions, count); }
        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
    }

    [Serializable]
    public struct BoneWeight
    {
        public float weight0, weight1, weight2, weight3;
        public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
    }

    /// Keeps its arrays.
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public BoneWeight[] boneWeights = new BoneWeight[0];
        public Matrix4x4[] bindposes = new Matrix4x4[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        /// The filter's own mesh (a blank one until set).
        public Mesh mesh
        {
            get { return sharedMesh ?? (sharedMesh = new Mesh()); }
            set { sharedMesh = value; }
        }
    }

    /// Emits nothing visible; counts what it was asked to emit.
    public class ParticleSystem : Component
    {
        public int particleCount { get; private set; }
        public void Emit(int count) { particleCount += count; }
    }

    public class ParticleEmitter : Component
    {
        public int particleCount { get; private set; }
        public void Emit() { particleCount++; }
    }
}
