// Stand-in for the Unity engine, written here: application, time, logging, preferences, input,
// audio, cameras, renderers and gizmos. What a device would show or play is printed instead.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPath;

        /// <summary>
        /// Fixed to true in this stub; Unity gives false when code runs in the editor outside play
        /// mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Always false in this stub, whereas Unity gives true inside the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static string loadedLevelName { get; internal set; }

        /// <summary>Set by the host; the folder is created when used.</summary>
        public static string persistentDataPath
        {
            // Unity's persistentDataPath is read-only and creates no folder; here the host sets
            // it, and each read creates the directory.
            get { Directory.CreateDirectory(dataPath); return dataPath; }
            set { dataPath = value; }
        }

        public static void LoadLevel(string name) { Host.QueueLoad(name, false, null); }
        public static void LoadLevelAdditive(string name) { Host.QueueLoad(name, true, null); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation();
            Host.QueueLoad(name, false, op);
            return op;
        }

        /// <summary>Stands in for the device's browser: prints the address, nothing is fetched.</summary>
        public static void OpenURL(string url) { Console.WriteLine("[browser] " + url); }
    }

    public static class Time
    {
        public static float time { get { return (float)Host.time; } }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// A fixed 0.02 that cannot be set, unlike Unity, whose fixedDeltaTime is settable and only
        /// defaults to 0.02.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale { get; set; } = 1;
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>Set by the host: a development build.</summary>
        public static bool isDebugBuild { get; set; }

        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Console.Error.WriteLine(format, args); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    /// <summary>Kept in a file under persistentDataPath and read on first use.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (var line in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(l => l.Length == 2))
                            values[line[0]] = line[1];
                }
                return values;
            }
        }

        internal static void Forget() { values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v;
            return Values.TryGetValue(key, out v) ? (int)float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            string v;
            return Values.TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        /// <summary>
        /// Only this call writes the file in this stub; Unity also writes preferences when the
        /// application quits.
        /// </summary>
        public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value)); }
    }

    public static class Resources
    {
        /// <summary>
        /// Returns an already finished operation and frees nothing, unlike Unity, which unloads
        /// unreferenced assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        internal GameObject target;
    }

    public static class Input
    {
        /// <summary>The touches the host gives for this frame.</summary>
        public static Touch[] touches { get { return Host.touches; } }
    }

    public class AudioClip : Object
    {
        /// <summary>Stand-in addition: the host makes the clips, with a name and a length.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; private set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool playOnAwake = true;
        public float spatialBlend;
        public int priority = 128;
        bool playing;
        double startedAt;

        /// <summary>Playing until the clip's length has passed, or while looping.</summary>
        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Host.time - startedAt < clip.length); }
        }

        public void Play()
        {
            playing = true;
            startedAt = Host.time;
            Speaker(clip);
        }

        public void Stop() { playing = false; }

        /// <summary>With playOnAwake, a source with a clip starts as it is enabled.</summary>
        void OnEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        /// <summary>Plays over the clip without changing it.</summary>
        public void PlayOneShot(AudioClip oneShot) { Speaker(oneShot); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Object.Destroy(go, clip.length);
        }

        /// <summary>Stands in for the speaker: each clip that starts is printed.</summary>
        static void Speaker(AudioClip clip)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[sound] {0} (listener volume {1})",
                clip == null ? "nothing" : clip.name, AudioListener.volume));
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
        public static bool pause { get; set; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Texture2D : Object { }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        Material instance;
        public int sortingOrder;

        public Material material
        {
            // Unity's material copies the shared material and takes its name; this stub makes an
            // empty Material named after the renderer.
            get { return instance ?? (instance = new Material { name = name + " (Instance)" }); }
            set { instance = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    /// <summary>Each call is printed as its shape, colour and world coordinates, as the scene view would show it.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        static Vector3 At(Vector3 p) { return matrix.MultiplyPoint(p); }

        static Vector3 Size(Vector3 s)
        {
            var v = matrix.MultiplyVector(s);
            return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
        }

        static void Print(string shape, string where) { Console.WriteLine("[gizmo] " + shape + " " + where + " " + color); }

        public static void DrawLine(Vector3 from, Vector3 to) { Print("line", At(from) + " to " + At(to)); }
        public static void DrawCube(Vector3 center, Vector3 size) { Print("cube", "at " + At(center) + " size " + Size(size)); }
        public static void DrawWireCube(Vector3 center, Vector3 size) { Print("wire cube", "at " + At(center) + " size " + Size(size)); }

        public static void DrawSphere(Vector3 center, float radius)
        {
            Print("sphere", "at " + At(center) + " radius " + radius.ToString(CultureInfo.InvariantCulture));
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            Print("wire sphere", "at " + At(center) + " radius " + radius.ToString(CultureInfo.InvariantCulture));
        }
    }
}
