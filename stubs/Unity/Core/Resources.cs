// Stand-in for the Unity engine (UnityEngine): Resources (data files read from EngineHost.ResourcesRoot, blank
// placeholders for missing art and prefabs) and the asset types: TextAsset, Texture2D, Sprite, Material, Shader, ...
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> _cache = new Dictionary<(string, Type), Object>();

        internal static void ClearCache() => _cache.Clear();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path) => Load(path, typeof(Object));

        // A shipped file at <ResourcesRoot>/<path>.<any ext> is a TextAsset; anything else is a blank placeholder:
        // a template GameObject (Instantiate makes live copies), a blank asset, or an empty TextAsset.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (_cache.TryGetValue((path, systemTypeInstance), out Object cached) && cached)
                return cached;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            string file = FindFile(path);
            Object asset;
            // This stub never returns null, unlike Unity, which returns null when no asset of the
            // type exists at the path.
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && (file != null || systemTypeInstance == typeof(TextAsset)))
                asset = new TextAsset(file == null ? new byte[0] : File.ReadAllBytes(file)) { name = name };
            else if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object))
                asset = new GameObject(name, false, false);
            else if (typeof(Component).IsAssignableFrom(systemTypeInstance))
                asset = new GameObject(name, false, false).AddComponent(systemTypeInstance);
            else
            {
                // An image file is never decoded here: Load<Texture2D> gives a blank 2×2 texture,
                // where Unity gives the imported image.
                asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
                asset.name = name;
            }
            return _cache[(path, systemTypeInstance)] = asset;
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(EngineHost.ResourcesRoot, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
                return null;
            string prefix = Path.GetFileName(full) + ".";
            return Directory.GetFiles(dir).Where(f => Path.GetFileName(f).StartsWith(prefix) && !f.EndsWith(".meta")
                && Path.GetFileName(f).IndexOf('.', prefix.Length) < 0).OrderBy(f => f).FirstOrDefault();
        }

        /// <summary>
        /// The asset is loaded before the request is returned, whereas Unity loads it in the
        /// background.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest(Load<T>(path));

        /// <summary>
        /// Frees nothing and keeps the cache, unlike Unity, which unloads assets that nothing
        /// references.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    public class ResourceRequest : AsyncOperation
    {
        internal ResourceRequest(Object asset)
        {
            this.asset = asset;
        }

        public Object asset { get; }
    }

    public class TextAsset : Object
    {
        readonly byte[] _bytes;

        internal TextAsset(byte[] bytes)
        {
            _bytes = bytes;
        }

        public byte[] bytes => (byte[])_bytes.Clone();

        public string text
        {
            get
            {
                int bom = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(_bytes, bom, _bytes.Length - bom);
            }
        }

        public override string ToString() => text;
    }

    public class ScriptableObject : Object
    {
    }

    public enum FilterMode
    {
        Bilinear = 1,
        Trilinear = 2
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public enum TextureFormat
    {
        RGBA32 = 4,
        RGB565 = 7
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
    }

    // Pixels are not decoded: the texture keeps the bytes it is given.
    public class Texture2D : Texture
    {
        byte[] _data = new byte[0];

        internal Texture2D() : this(2, 2)
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
        {
            this.format = format;
        }

        public TextureFormat format { get; } = TextureFormat.RGBA32;

        /// <summary>
        /// Unlike Unity, the bytes are not decoded and width and height stay as they were; any
        /// non-empty array counts as success, where Unity returns false for data it cannot read.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            _data = data ?? new byte[0];
            return _data.Length > 0;
        }

        public void LoadRawTextureData(byte[] data) => _data = data ?? new byte[0];
        public byte[] GetRawTextureData() => _data;

        public void Apply(bool updateMipmaps)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Never null here, whereas Unity returns null for a name that matches no shader.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    // Keeps the properties set on it; nothing is rendered.
    public class Material : Object
    {
        readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public Material() : this((Shader)null)
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader { get; set; }

        public Texture mainTexture
        {
            get => GetTexture("_MainTex");
            set => SetTexture("_MainTex", value);
        }

        internal override Object CloneAsset() => new Material(this);

        public void CopyPropertiesFromMaterial(Material mat)
        {
            foreach (var pair in mat._properties)
                _properties[pair.Key] = pair.Value;
        }

        public bool HasProperty(string name) => _properties.ContainsKey(name);
        public void SetColor(string name, Color value) => _properties[name] = value;
        public Color GetColor(string name) => _properties.TryGetValue(name, out var v) && v is Color c ? c : Color.white;
        public void SetFloat(string name, float value) => _properties[name] = value;
        public float GetFloat(string name) => _properties.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetTexture(string name, Texture value) => _properties[name] = value;
        public Texture GetTexture(string name) => _properties.TryGetValue(name, out var v) ? v as Texture : null;
        public void SetTextureOffset(string name, Vector2 value) => _properties[name + "_ST_offset"] = value;
        public void SetTextureScale(string name, Vector2 value) => _properties[name + "_ST_scale"] = value;
        public Vector2 GetTextureScale(string name) => _properties.TryGetValue(name + "_ST_scale", out var v) && v is Vector2 s ? s : Vector2.one;
    }

    public class Mesh : Object
    {
        public Bounds bounds { get; set; }
    }
}
