// Stand-in for the Unity engine, written from the scripts' use: Resources read from the folder
// beside the running program, load operations, and PlayerPrefs kept in a file beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AsyncOperation
    {
        internal int sceneIndex;

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        // The file under Resources whose path without extension is path, or null.
        static string Locate(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder))
                return null;
            return Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault();
        }

        static Object Read(string file, Type type)
        {
            if (file == null)
                return null;
            Object asset = type == typeof(TextAsset) ? new TextAsset { text = File.ReadAllText(file) } : new AudioClip();
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }

        public static T Load<T>(string path) where T : Object => (T)Read(Locate(path), typeof(T));

        // The files are small, so the request is done at once.
        public static ResourceRequest LoadAsync<T>(string path) where T : Object =>
            new ResourceRequest { asset = Read(Locate(path), typeof(T)), isDone = true, progress = 1 };

        public static void UnloadAsset(Object assetToUnload)
        {
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> prefs;

        static string FilePath => Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        // Read from the file at first use, so a later run sees what an earlier one saved.
        static Dictionary<string, int> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                            prefs[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
                    }
                }
                return prefs;
            }
        }

        public static int GetInt(string key) => Prefs.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => Prefs[key] = value;

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void DeleteAll() => Prefs.Clear();

        public static void Save() => File.WriteAllLines(FilePath, Prefs.Select(pair => pair.Key + "=" + pair.Value));
    }
}
