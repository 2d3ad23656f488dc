// Stand-in for Unity's Resources, TextAsset, Texture and AssetBundle. Resources load from
// Assets/Resources: a window view (a JSON file naming the scripts on the window's root and the
// objects of their serialized fields) becomes a GameObject, other files become TextAssets, and missing
// art is a blank Texture2D. A placeholder bundle file gives a blank Texture, the object of the view it holds,
// or a GameObject named after it.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public TextAsset() { bytes = new byte[0]; }
        internal TextAsset(string name, byte[] data) { this.name = name; bytes = data; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = Vector2.one;
        public void SetTextureOffset(string prop, Vector2 offset) { mainTextureOffset = offset; }
        public void SetTextureScale(string prop, Vector2 scale) { mainTextureScale = scale; }
    }

    public static class Resources
    {
        static string Folder { get { return Path.Combine(Engine.ProjectRoot, "Assets", "Resources"); } }

        static string FindFile(string path)
        {
            string full = Path.Combine(Folder, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(full);
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name).OrderBy(f => f.Length).FirstOrDefault();
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            string file = FindFile(path);
            if (file == null)
            {
                if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(2, 2) { name = Path.GetFileName(path) };
                return null;
            }
            if (type == typeof(TextAsset)) return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
            if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(file) };
            if (file.EndsWith(".json") && (type == typeof(Object) || type == typeof(GameObject)))
                return Views.Build(Path.GetFileNameWithoutExtension(file), File.ReadAllText(file));
            return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public class AssetBundle : Object
    {
        internal string file;
        internal byte[] data;
        // A placeholder bundle holds the name of its main asset's type ("Texture2D" gives a blank texture)
        // or the view of its main object.
        public Object mainAsset
        {
            get
            {
                string kind = Kind();
                return kind.StartsWith("{") ? Views.Build(name, kind) : Load(name, kind == "Texture2D" ? typeof(Texture2D) : typeof(Object));
            }
        }
        string Kind() { byte[] b = data ?? (file != null && File.Exists(file) ? File.ReadAllBytes(file) : new byte[0]); return Encoding.UTF8.GetString(b).Trim(); }
        public Object Load(string name) { return Load(name, typeof(Object)); }
        public Object Load(string name, Type type)
        {
            if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(2, 2) { name = name };
            if (type == typeof(TextAsset)) return new TextAsset(name, file != null && File.Exists(file) ? File.ReadAllBytes(file) : new byte[0]);
            return new GameObject(name, true);
        }
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
