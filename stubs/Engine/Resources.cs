// Stands in for UnityEngine.Resources and TextAsset: prefabs the host registered under a path, and the text
// files under the output's Resources/ folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string m_text;
        internal TextAsset(string name, string text) { m_name = name; m_text = text; }
        public string text => m_text;
    }

    public sealed class Resources
    {
        internal static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            if (s_prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            foreach (string ext in new[] { ".json", ".txt", ".bytes" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file)) return new TextAsset(Path.GetFileName(path), File.ReadAllText(file));
            }
            return null;
        }

        public static Object[] LoadAll(string path)
        {
            string folder = path.TrimEnd('/') + "/";
            var list = new List<Object>();
            // Only registered prefabs are listed here. Text files under the folder are left out,
            // though Unity's LoadAll returns them too.
            foreach (var pair in s_prefabs)
                if (path.Length == 0 || pair.Key.StartsWith(folder, StringComparison.Ordinal)) list.Add(pair.Value);
            return list.ToArray();
        }
    }
}
