// Stand-in for the Unity engine (UnityEngine), the game's host, which can't be had here.
// Only the members the game calls; the frames run in PlayerLoop.cs on simulated time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Delivers OnDestroy to the component, or to every component of the object.</summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            IEnumerable<Component> components = go != null ? go.Components : new[] { (Component)obj };
            foreach (Component c in components.ToList())
            {
                PlayerLoop.Remove(c);
                PlayerLoop.Invoke(c, "OnDestroy");
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Only sets the flag: no OnEnable or OnDisable is called and children are untouched,
        /// unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { name = name };
            component.gameObject = this;
            Components.Add(component);
            component.Awake();
            PlayerLoop.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return Components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>What Unity's RequireComponent adds; the 2D Toolkit stand-ins use it.</summary>
        internal virtual void Awake()
        {
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Returns nothing here, where Unity returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            PlayerLoop.Start(this, null, routine);
        }

        public void StartCoroutine(string methodName)
        {
            PlayerLoop.Start(this, methodName, (System.Collections.IEnumerator)PlayerLoop.Invoke(this, methodName));
        }

        public void StopCoroutine(string methodName)
        {
            PlayerLoop.Stop(this, methodName);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR: " + message);
        }
    }

    public class Texture2D : Object
    {
        public byte[] Bytes;
    }

    public class Material
    {
        public Texture2D mainTexture;
        public readonly Dictionary<string, float> Floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            Floats[name] = value;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Mesh
    {
        public Vector2[] uv = new Vector2[4];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh = new Mesh();
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public static class Resources
    {
        /// <summary>A WAV file under Resources/ beside the build, as an AudioClip; null when absent.</summary>
        public static Object Load(string path)
        {
            // Unlike Unity, which loads imported assets of any type, this reads a loose file and
            // always makes an AudioClip whose length is the bytes after a 44-byte WAV header
            // divided by the header's byte rate, e.g. 88,244 bytes at 44,100 bytes per second give
            // 2 seconds.
            string dir = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", System.IO.Path.GetDirectoryName(path));
            string file = System.IO.Directory.Exists(dir) ? System.IO.Directory.GetFiles(dir, System.IO.Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
                return null;
            byte[] wav = System.IO.File.ReadAllBytes(file);
            return new AudioClip { name = path, length = (wav.Length - 44) / (float)BitConverter.ToInt32(wav, 28) };
        }
    }

    public class WaitForSeconds
    {
        public readonly float Seconds;
        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    /// <summary>Reads a file path, a file:// URL or an http://localhost URL; no other host is reached.</summary>
    public class WWW : IDisposable
    {
        public readonly byte[] bytes;

        /// <summary>
        /// Loads at once in the constructor, while Unity's WWW downloads in the background and
        /// reports through isDone and error; here a failure only leaves bytes null.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                Uri uri = new Uri(url, UriKind.RelativeOrAbsolute);
                if (uri.IsAbsoluteUri && uri.Scheme.StartsWith("http"))
                {
                    if (!uri.IsLoopback)
                        throw new InvalidOperationException("no network but this machine: " + url);
                    using (var http = new System.Net.Http.HttpClient())
                        bytes = http.GetByteArrayAsync(uri).Result;
                }
                else
                {
                    bytes = System.IO.File.ReadAllBytes(uri.IsAbsoluteUri ? uri.LocalPath : url);
                }
            }
            catch (Exception)
            {
                bytes = null;
            }
        }

        /// <summary>The picture, or null when the bytes are no PNG or JPEG.</summary>
        public Texture2D texture
        {
            get
            {
                bool png = bytes != null && bytes.Length > 4 && bytes[0] == 0x89 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
                bool jpeg = bytes != null && bytes.Length > 3 && bytes[0] == 0xFF && bytes[1] == 0xD8 && bytes[2] == 0xFF;
                return png || jpeg ? new Texture2D { Bytes = bytes } : null;
            }
        }

        public void Dispose()
        {
        }
    }

    public static class Application
    {
        /// <summary>
        /// The working directory here, unlike Unity's per-application user data folder.
        /// </summary>
        public static string persistentDataPath = System.IO.Directory.GetCurrentDirectory();
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        /// <summary>An int from min up to max, max left out.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }
}
