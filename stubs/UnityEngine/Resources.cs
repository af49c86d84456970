// Stand-in for Unity's engine (UnityEngine.Resources): plain; loads prefabs registered by
// EngineHost.RegisterPrefab, else an empty placeholder file <Application.dataPath>/Resources/<path>.prefab as a
// blank GameObject asset named after the file. Paths ignore case, as in Unity. Assets are not in the scene and
// get no messages.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> registered = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        private static readonly Dictionary<string, GameObject> placeholders = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);

        private static string Root
        {
            get { return Path.Combine(Application.dataPath, "Resources"); }
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            GameObject asset = Find(path.Trim('/'));
            return asset != null && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>Assets in the folder (and below) of the type, sorted by name; the array's element type is the type.</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string folder = path.Trim('/');
            Dictionary<string, GameObject> found = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
            string dir = folder.Length == 0 ? Root : Locate(folder, "");
            if (dir != null && Directory.Exists(dir))
            {
                foreach (string file in Directory.GetFiles(dir, "*.prefab", SearchOption.AllDirectories))
                {
                    string relative = Path.GetRelativePath(Root, file).Replace('\\', '/');
                    relative = relative.Substring(0, relative.Length - ".prefab".Length);
                    found[relative] = Find(relative);
                }
            }
            foreach (KeyValuePair<string, GameObject> pair in registered)
            {
                if (folder.Length == 0 || pair.Key.StartsWith(folder + "/", StringComparison.OrdinalIgnoreCase))
                {
                    found[pair.Key] = pair.Value;
                }
            }
            List<KeyValuePair<string, GameObject>> assets = new List<KeyValuePair<string, GameObject>>();
            foreach (KeyValuePair<string, GameObject> pair in found)
            {
                if (systemTypeInstance.IsInstanceOfType(pair.Value))
                {
                    assets.Add(pair);
                }
            }
            assets.Sort(delegate (KeyValuePair<string, GameObject> a, KeyValuePair<string, GameObject> b)
            {
                int byName = string.CompareOrdinal(a.Value.name, b.Value.name);
                return byName != 0 ? byName : string.CompareOrdinal(a.Key, b.Key);
            });
            Array result = Array.CreateInstance(systemTypeInstance, assets.Count);
            for (int i = 0; i < assets.Count; i++)
            {
                result.SetValue(assets[i].Value, i);
            }
            return (Object[])(object)result;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Done already when returned; in Unity the unload runs later, so the operation is not
            // done at first.
            return new AsyncOperation(true);
        }

        internal static void Register(string path, GameObject prefab)
        {
            prefab.MakeAsset();
            registered[path.Trim('/')] = prefab;
        }

        private static GameObject Find(string path)
        {
            GameObject asset;
            if (registered.TryGetValue(path, out asset) || placeholders.TryGetValue(path, out asset))
            {
                return asset;
            }
            string file = Locate(path, ".prefab");
            if (file == null)
            {
                return null;
            }
            asset = new GameObject(Path.GetFileNameWithoutExtension(file), false);
            placeholders[path] = asset;
            return asset;
        }

        // The file or folder under Resources whose path matches, ignoring case; null if none.
        private static string Locate(string path, string extension)
        {
            string current = Root;
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                if (!Directory.Exists(current))
                {
                    return null;
                }
                bool last = i == parts.Length - 1;
                string wanted = last ? parts[i] + extension : parts[i];
                string match = null;
                IEnumerable<string> entries = last && extension.Length > 0 ? Directory.GetFiles(current) : Directory.GetDirectories(current);
                foreach (string entry in entries)
                {
                    string entryName = Path.GetFileName(entry);
                    if (entryName == wanted || (match == null && string.Equals(entryName, wanted, StringComparison.OrdinalIgnoreCase)))
                    {
                        match = entry;
                    }
                }
                if (match == null)
                {
                    return null;
                }
                current = match;
            }
            return current;
        }

        internal static void ResetAll()
        {
            List<GameObject> assets = new List<GameObject>(registered.Values);
            assets.AddRange(placeholders.Values);
            foreach (GameObject asset in assets)
            {
                foreach (GameObject go in asset.Subtree())
                {
                    go.MarkDestroyed();
                }
            }
            registered.Clear();
            placeholders.Clear();
        }
    }
}
