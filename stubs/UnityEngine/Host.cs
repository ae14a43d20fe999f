// Stand-in for Unity's runtime services (Time, Input, Screen, GUI, Application, SceneManager, PlayerPrefs,
// Debug) and, in Host, the host's side: scenes in build order, frames, input, OnGUI clicks, a fresh world.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum KeyCode { Escape, UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        internal static bool[] buttons = new bool[3];
        internal static float scroll;
        public static Vector3 mousePosition { get; internal set; } = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetMouseButton(int button) => buttons[button];
        /// <summary>
        /// Only "Mouse ScrollWheel" is read here and any other name gives 0, whereas Unity returns
        /// the input of a defined axis such as "Horizontal" and throws for an undefined one.
        /// </summary>
        public static float GetAxis(string axis) => axis == "Mouse ScrollWheel" ? scroll : 0;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 here, whereas Unity reports the actual window or display size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static void Label(Rect r, string text) => Host.Drawn.Add("label " + text);
        /// <summary>
        /// Records the button and returns true when Host.click holds its text, unlike Unity, which
        /// returns true when the user clicks it.
        /// </summary>
        public static bool Button(Rect r, string text)
        {
            Host.Drawn.Add("button " + text);
            return Host.click == text;
        }
        public static void DrawTexture(Rect r, Texture t) => Host.Drawn.Add($"texture {r.width}x{r.height}");
    }

    public static class Application
    {
        public static void LoadLevel(int index) => Host.requested = index;
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        public static void Quit() => Host.Quit = true;
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
        static T Get<T>(string key, T fallback) => prefs.TryGetValue(key, out object v) && v is T t ? t : fallback;
        public static int GetInt(string key) => Get(key, 0);
        public static float GetFloat(string key) => Get(key, 0f);
        public static string GetString(string key) => Get(key, "");
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Log.Add(message + "");
            Console.WriteLine(message);
        }
        /// <summary>
        /// Draws nothing here; Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// The host's side: what Unity's player and editor do around the scripts.
    public static class Host
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int active = -1, requested = -1;
        internal static string click;
        public static readonly List<string> Drawn = new List<string>(), Log = new List<string>();
        public static bool Quit;

        public static void AddScene(string name, Action build) => scenes.Add((name, build));
        internal static int Index(string name) => scenes.FindIndex(s => s.name == name);
        internal static string Name(int index) => index >= 0 && index < scenes.Count ? scenes[index].name : "";

        public static void Load(string name) => Load(Index(name));
        public static void Load(int index)
        {
            World.Clear();
            active = index;
            World.building = true;
            scenes[index].build();
            World.building = false;
            foreach (GameObject g in World.objects.Where(g => g.transform.par == null).ToArray()) World.WakeAll(g);
        }

        /// Plays one frame of the given seconds, then a scene load it asked for.
        public static void Frame(float seconds = 0.02f)
        {
            World.Frame(seconds);
            Input.pressed.Clear();
            Input.scroll = 0;
            if (requested >= 0) { int i = requested; requested = -1; Load(i); }
        }

        public static void Frames(int count) { for (int i = 0; i < count && !Quit; i++) Frame(); }

        public static void Key(KeyCode key, bool down)
        {
            if (down && Input.held.Add(key)) Input.pressed.Add(key);
            if (!down) Input.held.Remove(key);
        }

        public static void Mouse(float x, float y, bool? down = null)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            if (down.HasValue) Input.buttons[0] = down.Value;
        }

        public static void Scroll(float delta) => Input.scroll = delta;

        /// Clicks the OnGUI button with this text in the next frame.
        public static void Click(string text) => click = text;

        /// Takes a template out of the scene, as a prefab asset: found by nothing, instantiated by scripts.
        public static GameObject Prefab(GameObject g)
        {
            World.objects.Remove(g);
            foreach (Transform k in g.transform) Prefab(k.gameObject);
            return g;
        }

        /// Saved values from a file and back, as Unity's player keeps them on disk: a line per key, "type<tab>key<tab>value".
        public static void ReadPrefs(string file)
        {
            if (File.Exists(file))
                foreach (string[] f in File.ReadAllLines(file).Select(l => l.Split('\t', 3)))
                    PlayerPrefs.prefs[f[1]] = Convert.ChangeType(f[2], Type.GetType("System." + f[0]), CultureInfo.InvariantCulture);
        }

        public static void WritePrefs(string file) =>
            File.WriteAllLines(file, PlayerPrefs.prefs.Select(p => p.Value.GetType().Name + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));

        /// A fresh world: no objects, saved values, time, input or log.
        public static void Reset()
        {
            World.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = 0; Time.timeScale = 1; Time.fixedDeltaTime = 0.02f;
            Input.held.Clear(); Input.pressed.Clear(); Input.buttons = new bool[3]; Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0); Input.scroll = 0;
            Random.rng = new System.Random(1);
            Drawn.Clear(); Log.Clear();
            Quit = false; requested = -1; active = -1; click = null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>
        /// An unregistered name gives index -1 here, so nothing loads and nothing is logged,
        /// whereas Unity logs an error that the scene is not in the build.
        /// </summary>
        public static void LoadScene(string name) => Host.requested = Host.Index(name);
        public static void LoadScene(int index) => Host.requested = index;
        public static Scene GetActiveScene() => new Scene { name = Host.Name(Host.active), buildIndex = Host.active };
    }
}
