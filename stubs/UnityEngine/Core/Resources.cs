// Stand-in engine (not Unity): Resources: registered prefabs, text assets from the output's Resources folder, blank placeholders for absent art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        public TextAsset() : this("") { }

        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text); }

        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

        public string text
        {
            get
            {
                int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
            }
        }

        public byte[] bytes { get { return m_Bytes; } }

        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> s_PrefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        internal static void RegisterPrefab(string path, Func<GameObject> build)
        {
            s_PrefabBuilders[path] = build;
            s_Prefabs.Remove(path);
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            Func<GameObject> build;
            if (s_PrefabBuilders.TryGetValue(path, out build) && (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type)))
            {
                GameObject prefab;
                if (!s_Prefabs.TryGetValue(path, out prefab))
                {
                    prefab = StandIn.BuildPrefab(build);
                    s_Prefabs[path] = prefab;
                }
                return type.IsAssignableFrom(typeof(GameObject)) ? prefab : prefab.GetComponent(type);
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) return null;

            Object asset;
            string key = type.FullName + ":" + path;
            if (s_Assets.TryGetValue(key, out asset)) return asset;
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path);
                if (file != null) asset = new TextAsset(File.ReadAllBytes(file));
                else if (type == typeof(TextAsset)) return null;
            }
            // Where Unity returns null for a path that has no asset, a blank placeholder is made
            // here instead (an untyped load gets a 64x64 Texture2D) and is cached under the type
            // and path, so later loads return the same object.
            if (asset == null) asset = Placeholder(type == typeof(Object) ? typeof(Texture2D) : type);
            if (asset == null) return null;
            asset.name = Path.GetFileName(path);
            s_Assets[key] = asset;
            return asset;
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
                if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full) && !f.EndsWith(".meta")) return f;
            return null;
        }

        /// A blank stand-in for art that is not here (sprites 100x100, textures 64x64).
        static Object Placeholder(Type type)
        {
            if (type == typeof(Sprite))
                return Sprite.Create(new Texture2D(100, 100), new Rect(0f, 0f, 100f, 100f), new Vector2(0.5f, 0.5f));
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(64, 64);
            if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            return (Object)Activator.CreateInstance(type, true);
        }
    }
}
