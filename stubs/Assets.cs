// Stand-in for the Unity engine: assets loaded from Resources, and audio sources. There is no sound
// device, so an audio source only keeps its clip, volume and whether it plays, for the host to show.
using System;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public static class Resources
    {
        /// <summary>The file under Application.dataPath/Resources with that path and any extension.</summary>
        private static string Find(string path)
        {
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
            return files.Length > 0 ? files[0] : null;
        }

        public static Object Load(string path)
        {
            string file = Find(path);
            if (file == null) return null;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            Object asset = ext == ".ogg" || ext == ".wav" || ext == ".mp3" ? new AudioClip() : new Texture2D();
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }

        public static T Load<T>(string path) where T : Object, new()
        {
            string file = Find(path);
            return file == null ? null : new T { name = Path.GetFileNameWithoutExtension(file) };
        }

        // Nothing is held in memory beyond the object itself, so there is nothing to release.
        public static void UnloadAsset(Object assetToUnload) { }
    }
}
