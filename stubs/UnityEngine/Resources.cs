// Stand-in for Unity's engine (UnityEngine): Resources and TextAsset; not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>
        /// The file Resources/&lt;path&gt;.&lt;any extension&gt; beside the program
        /// (AppContext.BaseDirectory) as a TextAsset, or null where there is none.
        /// </summary>
        public static Object Load(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
            if (stem.Length == 0 || !Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, stem + ".*")
                .Where(f => Path.GetFileNameWithoutExtension(f) == stem)
                .OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault();
            if (file == null) return null;
            TextAsset asset = new TextAsset(File.ReadAllBytes(file));
            asset.name = stem;
            return asset;
        }

        /// <summary>Every live (not destroyed) Object of the type: assets, GameObjects, components, prefabs.</summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            IEnumerable<Object> all = Engine.sGameObjects.Cast<Object>().Concat(Engine.sComponents).Concat(Engine.sAssets);
            return all.Where(o => !o.mDestroyed && type.IsInstanceOfType(o)).ToArray();
        }

        /// <summary>The asset is no longer loaded (FindObjectsOfTypeAll leaves it out); logged, as nothing else shows it.</summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            if (Engine.sAssets.Remove(assetToUnload)) Debug.Log("Resources: unloaded " + assetToUnload.GetType().Name + " '" + assetToUnload.name + "'");
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] mBytes;

        internal TextAsset(byte[] bytes) { mBytes = bytes; }

        /// <summary>The bytes as UTF-8 (a byte order mark is skipped).</summary>
        public string text
        {
            get
            {
                int skip = mBytes.Length >= 3 && mBytes[0] == 0xEF && mBytes[1] == 0xBB && mBytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(mBytes, skip, mBytes.Length - skip);
            }
        }
    }
}
