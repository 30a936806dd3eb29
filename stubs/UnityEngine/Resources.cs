// Stand-in for Unity's Resources: not Unity itself. Reads Resources/ beside the program: images come
// back as sprites, sound files as audio clips, a missing file as null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        private static Object FromFile(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            // Any other file type gives null here, whereas Unity would load it too, for instance a
            // text file as a TextAsset.
            Object asset = ext == ".png" || ext == ".jpg" ? new Sprite() : ext == ".wav" || ext == ".ogg" || ext == ".mp3" ? new AudioClip() : null;
            if (asset != null)
            {
                asset.name = Path.GetFileNameWithoutExtension(file);
            }
            return asset;
        }

        public static Object Load(string path)
        {
            string folder = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(folder))
            {
                return null;
            }
            string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
            return file == null ? null : FromFile(file);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path);
            List<T> assets = new List<T>();
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal))
                {
                    if (FromFile(file) is T asset)
                    {
                        assets.Add(asset);
                    }
                }
            }
            return assets.ToArray();
        }
    }
}
