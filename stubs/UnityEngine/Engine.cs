// Stand-in for Unity's engine services (Application, Time, Screen, Debug, Input, Animator, audio,
// assets, GUI, WWW): plain .NET state that Host moves on frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static bool isEditor { get; set; }
        static bool playing = true;
        /// <summary>Set to true after edit mode, it enters play: the scene reloads, as in Unity.</summary>
        public static bool isPlaying { get { return playing; } set { if (value && !playing) Host.EnterPlay(); playing = value; } }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static void LoadLevel(int index) { Host.LoadLevel(index); }
        public static void Quit() { Host.quit = true; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; set; } = 0.02f;
    }

    public static class Screen
    {
        public static int width { get; set; } = 800;
        public static int height { get; set; } = 600;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, KeypadPlus, KeypadMinus, KeypadEnter,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        static readonly bool[] buttons = new bool[3], lastButtons = new bool[3];
        static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        static readonly bool[] nextButtons = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>Host side: whether the pointer is over a UI element (EventSystem answers it).</summary>
        public static bool pointerOverUI { get; set; }

        /// <summary>Host side: hold or release a key from the coming frame on.</summary>
        public static void SetKey(KeyCode key, bool down) { if (down) nextKeys.Add(key); else nextKeys.Remove(key); }
        /// <summary>Host side: hold or release a mouse button from the coming frame on.</summary>
        public static void SetMouseButton(int button, bool down) { nextButtons[button] = down; }
        /// <summary>Host side: an axis value from the coming frame on.</summary>
        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void Clear()
        {
            keys.Clear(); lastKeys.Clear(); nextKeys.Clear(); axes.Clear();
            for (int i = 0; i < 3; i++) buttons[i] = lastButtons[i] = nextButtons[i] = false;
            mousePosition = Vector3.zero; touches = new Touch[0]; pointerOverUI = false;
        }
        internal static void BeginFrame()
        {
            keys.Clear(); keys.UnionWith(nextKeys);
            Array.Copy(nextButtons, buttons, 3);
            // Unity's simulateMouseWithTouches, on by default: touch 0 is the mouse and holds button 0.
            if (touches.Length == 0) return;
            mousePosition = touches[0].position;
            buttons[0] = touches[0].phase != TouchPhase.Ended && touches[0].phase != TouchPhase.Canceled;
        }
        internal static void EndFrame()
        {
            lastKeys.Clear(); lastKeys.UnionWith(keys);
            Array.Copy(buttons, lastButtons, 3);
        }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && lastKeys.Contains(key); }
        public static bool GetKey(string name) { return GetKey(Key(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(Key(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(Key(name)); }
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttons[button] && !lastButtons[button]; }
        public static bool GetMouseButtonUp(int button) { return !buttons[button] && lastButtons[button]; }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }

        static KeyCode Key(string name)
        {
            switch (name)
            {
                case "right": return KeyCode.RightArrow;
                case "left": return KeyCode.LeftArrow;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "[+]": return KeyCode.KeypadPlus;
                case "enter": return KeyCode.KeypadEnter;
            }
            if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
            if (Enum.TryParse(name, true, out KeyCode k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        T Get<T>(string n) { return values.TryGetValue(n, out object v) ? (T)v : default(T); }
        public void SetBool(string name, bool value) { values[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetInteger(string name, int value) { values[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetFloat(string name, float value) { values[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float time;
        public bool loop;
        public bool playOnAwake = true;
        bool playing;
        public bool isPlaying { get { return playing; } }
        public void Play() { if (clip) playing = true; }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; time = 0; }

        internal static void Step(float dt)
        {
            foreach (GameObject g in Host.Live())
                foreach (AudioSource a in g.components.OfType<AudioSource>())
                {
                    if (!a.playing || !a.clip) continue;
                    a.time += dt;
                    if (a.time < a.clip.length) continue;
                    if (a.loop) a.time -= a.clip.length; else { a.playing = false; a.time = 0; }
                }
        }
    }

    public sealed class Sprite : Object { }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
        public override string ToString() { return content; }
    }

    public class WWW
    {
        readonly System.Threading.Tasks.Task<string> task;
        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("file://"))
                task = System.Threading.Tasks.Task.Run(() => System.IO.File.ReadAllText(new Uri(url).LocalPath));
            else
                task = System.Threading.Tasks.Task.Run(async () =>
                {
                    using (var http = new System.Net.Http.HttpClient())
                    {
                        var r = await http.GetAsync(url);
                        r.EnsureSuccessStatusCode();
                        return await r.Content.ReadAsStringAsync();
                    }
                });
        }
        public string url { get; }
        public bool isDone { get { return task.IsCompleted; } }
        public string text { get { return task.IsCompletedSuccessfully ? task.Result : ""; } }
        public string error { get { return !task.IsCompleted || task.IsCompletedSuccessfully ? null : (task.Exception?.GetBaseException().Message ?? "Request timeout"); } }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static void Box(Rect position, string text) { Host.drawn.Add(text); }
        public static void Label(Rect position, string text) { Host.drawn.Add(text); }
        public static bool Button(Rect position, string text)
        {
            Host.drawn.Add(text);
            Vector3 m = Input.mousePosition;
            return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
        }
    }
}
