// Stand-in for the Unity engine: time, input, screen, application, saved prefs, resources, physics
// contacts, animation, sound and cameras. Each keeps what is set so it can be shown; nothing renders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public const float frameTime = 1f / 30;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public enum KeyCode { Space, A, D, W }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keysNow.Contains(key);
        /// <summary>
        /// An unknown key name gives false in this stub, unlike Unity, which throws an
        /// ArgumentException; names are matched case-insensitively against the four KeyCode members
        /// only.
        /// </summary>
        public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKey(k) && !Engine.keysBefore.Contains(k);
        public static bool GetKeyUp(KeyCode key) => !GetKey(key) && Engine.keysBefore.Contains(key);
        /// <summary>
        /// An axis that was never set gives 0 here, unlike Unity, which throws an ArgumentException
        /// for an axis missing from its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => Engine.Axes.TryGetValue(axisName, out var v) ? v : 0;
    }

    /// <summary>Landscape has a value of its own (the engine's equals LandscapeLeft), so what was set can be shown.</summary>
    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3, Landscape = 6 }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>The phone's browser: the address is written to stdout.</summary>
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    /// <summary>Kept in a small file of key=value lines, written on each change.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void Open(string path)
        {
            file = path;
            values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetInt(string key, int value) { values[key] = value.ToString(); Save(); }
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public class ResourceRequest : AsyncOperation { }

    /// <summary>Prefabs the host registered, else files in the Resources folder beside the build output.</summary>
    public static class Resources
    {
        public static Object Load(string path) => Load(path, null);

        public static Object Load(string path, Type type)
        {
            if (Engine.prefabs.TryGetValue(path, out var prefab))
                return type == null || type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path), name = Path.GetFileName(path);
            if (type == null || type == typeof(TextAsset))
                foreach (var ext in new[] { ".csv", ".txt" })
                    if (File.Exists(file + ext)) return new TextAsset(File.ReadAllText(file + ext)) { name = name };
            if (File.Exists(file + ".png"))
            {
                if (type == null || type == typeof(Sprite)) return new Sprite { name = name };
                if (type == typeof(Texture)) return new Texture { name = name };
            }
            return null;
        }

        /// <summary>
        /// No asset is loaded: the request is complete at once with progress 1, whereas Unity loads
        /// the object at path and exposes it as the request's asset.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
            => new ResourceRequest { progress = 1 };
    }

    /// <summary>Physics is not simulated: velocity is kept, and AddForce changes it by one physics step of a 1 kg body.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetLayerWeight(int layerIndex, float weight) => parameters["layer" + layerIndex] = weight;
    }

    public struct AnimatorStateInfo { }

    public class AudioSource : Behaviour
    {
        public int plays;
        public void Play() => plays++;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }
}
