// Stand-in for the game engine's API (UnityEngine), headless: assets from src/Resources data files, host-built prefabs, blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";

        public byte[] bytes
        {
            get { return System.Text.Encoding.UTF8.GetBytes(text); }
        }
    }

    public sealed class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        internal static void Reset()
        {
            loaded.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, null);
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (loaded.TryGetValue((path, systemTypeInstance), out Object asset))
                return asset;
            asset = Find(path, systemTypeInstance);
            loaded[(path, systemTypeInstance)] = asset;
            return asset;
        }

        static Object Find(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type == null || type == typeof(TextAsset) || type == typeof(Object))
                foreach (string ext in new[] { ".xml", ".txt" })
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file))
                        return new TextAsset { name = name, text = File.ReadAllText(file) };
                }
            if (type == null || type == typeof(GameObject) || type == typeof(Object))
            {
                GameObject prefab = Host.BuildPrefab(path);
                if (prefab != null)
                    return prefab;
            }
            // Art the project does not hold: an untyped load takes its kind from the folder.
            if (type == null || type == typeof(Object))
                type = path.StartsWith("Prefabs/") ? typeof(GameObject) : path.Contains("/Materials/") ? typeof(Material) : typeof(Texture2D);
            // Unity's Load gives null for a path with no asset; here only a missing TextAsset
            // does, and other kinds get a blank GameObject or a placeholder made for the type.
            if (type == typeof(GameObject))
            {
                bool building = World.BuildingAsset;
                World.BuildingAsset = true;
                GameObject blank = new GameObject(name);
                World.BuildingAsset = building;
                return blank;
            }
            if (type == typeof(TextAsset))
                return null;
            Object placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = name;
            return placeholder;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Unloads nothing, unlike Unity, and the cache above still holds every loaded asset.
            return new AsyncOperation { readyFrame = Time.frameCount + 1 };
        }
    }
}
