// A stand-in for the Unity engine, written for running this code outside the engine: the log, resources, text assets and sound.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    // Messages go to the console.
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(Text(message));
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + Text(message));
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] content;

        internal TextAsset(string name, byte[] content)
        {
            this.name = name;
            this.content = content;
        }

        // The content read as text (UTF-8 unless a byte order mark says otherwise).
        public string text
        {
            get
            {
                using (StreamReader reader = new StreamReader(new MemoryStream(content), Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }

    // Assets are files in the folder Resources beside the program (AppContext.BaseDirectory).
    // Only text assets exist in the stand-in.
    public static class Resources
    {
        private static readonly string[] TextExtensions = { ".txt", ".json", ".bytes", ".csv" };

        // The TextAsset at Resources/<path> (path without extension, as in Unity: one of .txt, .json,
        // .bytes and .csv is looked for; a path that names an existing file exactly is also taken),
        // or null if there is none or T cannot hold a TextAsset.
        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static Object Load(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string file = null;
            if (Path.HasExtension(basePath) && File.Exists(basePath))
            {
                file = basePath;
            }
            else
            {
                foreach (string extension in TextExtensions)
                {
                    if (File.Exists(basePath + extension))
                    {
                        file = basePath + extension;
                        break;
                    }
                }
            }
            if (file == null)
            {
                return null;
            }
            return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
        }
    }

    public class AudioClip : Object
    {
        // The stand-in has no sound files: a clip is just a name.
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    // The device stand-in: playing a clip writes "[sound] <clip name>" through Debug.Log. A null clip plays nothing.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Announce(clip);
        }

        private static void Announce(AudioClip clip)
        {
            if (clip != null)
            {
                Debug.Log("[sound] " + clip.name);
            }
        }
    }
}
