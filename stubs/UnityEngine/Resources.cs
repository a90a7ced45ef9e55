// Stand-in for the Unity engine: Resources.Load. An asset is the text file `Resources/<path>.txt` beside the
// program (AppContext.BaseDirectory); a missing file gives null, as in Unity. Loading the same path again
// gives the same asset (until Host.Reset).
//
// File format, one line each:
//   - blank lines and lines starting with '#' are ignored, except the first-line marker below;
//   - a first line `#AudioClip` makes the asset an AudioClip named after the file (a sound);
//   - otherwise the asset is a GameObject prefab whose root is named after the file, and each line is
//     `PATH` or `PATH: Comp1, Comp2`: PATH is the node's path under the root ("." = the root itself,
//     "Panel/Button" = nested; missing parents are created, a path given twice is the same node), the
//     components are type names added with AddComponent by name (any loaded assembly), and an entry `layer=N`
//     sets the node's layer (GameObject.layer).
//   An empty file (art: a bike model, an effect) is a prefab with just its root.
// A prefab is outside the scene: GameObject.Find does not see it, it gets no Awake or Update; Instantiate
// copies it into the scene.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static void ClearCache() { loaded.Clear(); }

        /// <summary>The asset at the path under the resources folder (no extension), or null if there is none.</summary>
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object cached)) return cached;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            string[] lines = File.ReadAllLines(file);
            string name = Path.GetFileName(path);
            Object asset;
            if (lines.Length > 0 && lines[0].Trim() == "#AudioClip")
            {
                asset = new AudioClip { name = name };
            }
            else
            {
                asset = BuildPrefab(name, lines);
            }
            loaded[path] = asset;
            return asset;
        }

        static GameObject BuildPrefab(string name, string[] lines)
        {
            GameObject prefab = new GameObject(name, null) { isAsset = true };
            foreach (string text in lines)
            {
                string line = text.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string pathPart = line, comps = "";
                int colon = line.IndexOf(':');
                if (colon >= 0)
                {
                    pathPart = line.Substring(0, colon).Trim();
                    comps = line.Substring(colon + 1);
                }
                GameObject node = Node(prefab, pathPart);
                foreach (string c in comps.Split(','))
                {
                    string type = c.Trim();
                    if (type.Length == 0) continue;
                    if (type.StartsWith("layer=")) node.layer = int.Parse(type.Substring(6));
                    else node.AddComponent(type);
                }
            }
            return prefab;
        }

        static GameObject Node(GameObject prefab, string path)
        {
            if (path == ".") return prefab;
            Transform t = prefab.transform;
            foreach (string part in path.Split('/'))
            {
                t = t.Find(part) ?? new GameObject(part, t).transform;
            }
            return t.gameObject;
        }
    }
}
