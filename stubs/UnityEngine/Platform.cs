// Stand-in of the Unity engine: time, screen, input, application, prefs, resources, sound and effects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
        public static ScreenOrientation orientation { get; set; }
    }

    /// <summary>
    /// Reads what the host set for this frame: Engine.Keys, Engine.Tap and Engine.Joysticks.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }

        // The host's pointer is a mouse, never a touch.
        public static int touchCount
        {
            get { return 0; }
        }

        public static bool anyKey
        {
            get { return Engine.Keys.Count > 0 || Engine.mouse; }
        }

        public static bool GetKey(KeyCode key)
        {
            return Engine.Keys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.Keys.Contains(key) && !Engine.lastKeys.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !Engine.Keys.Contains(key) && Engine.lastKeys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 can report a press in this stub; Unity also reports buttons 1 and 2.
            return button == 0 && Engine.mouse && !Engine.lastMouse;
        }

        public static string[] GetJoystickNames()
        {
            return Engine.Joysticks.ToArray();
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static bool isEditor
        {
            // Fixed at false in this stub; Unity gives true inside the editor.
            get { return false; }
        }

        /// <summary>
        /// The language of the user's culture, Unknown where it has no SystemLanguage name. The C
        /// locale, whose culture is the invariant one, speaks English.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                string name = culture.Equals(CultureInfo.InvariantCulture) ? "English" : new CultureInfo(culture.TwoLetterISOLanguageName).EnglishName;
                SystemLanguage language;
                return Enum.TryParse(name, out language) ? language : SystemLanguage.Unknown;
            }
        }

        public static void OpenURL(string url)
        {
            // This stub only prints the line to standard output, which
            // RateDialogShowsOnTheFifthOpening reads; Unity opens the URL in a browser.
            Console.WriteLine("Opening " + url);
        }

        public static void Quit()
        {
            // Only the quitting event is raised and the process goes on; Unity's Quit also ends a
            // built player.
            if (quitting != null)
            {
                quitting();
            }
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel
        {
            // Gives the operating system's platform name in this stub, not the device model Unity
            // reports.
            get { return Environment.OSVersion.Platform.ToString(); }
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// Kept in the file at Engine.PrefsPath, written on every change; only in memory without one.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static string path;
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (path != null && File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int tab = line.IndexOf('\t');
                            values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return values;
            }
        }

        internal static void Reload()
        {
            values = null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            return Values.TryGetValue(key, out value) && value.StartsWith("i:") ? int.Parse(value.Substring(2)) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, "i:" + value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) && value.StartsWith("s:") ? value.Substring(2) : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, "s:" + value);
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            // Every change is written to the file at once in this stub; Unity keeps changes in
            // memory until Save or quitting.
            Save();
        }

        public static void Save()
        {
            if (path != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
            }
        }
    }

    /// <summary>
    /// Loads from the folder Engine.ResourcesPath: a PNG gives a Sprite, another file a TextAsset.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found;
            if (!loaded.TryGetValue(path, out found))
            {
                // Only files directly in the folder match, by name without extension; Unity also
                // loads paths into subfolders, such as "a/b".
                string file = Directory.Exists(Engine.ResourcesPath)
                    ? Directory.EnumerateFiles(Engine.ResourcesPath).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == path)
                    : null;
                if (file != null)
                {
                    found = file.EndsWith(".png") ? (Object)new Sprite() : new TextAsset(File.ReadAllText(file));
                    found.name = path;
                }
                loaded[path] = found;
            }
            return systemTypeInstance.IsInstanceOfType(found) ? found : null;
        }
    }

    public sealed class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    /// <summary>
    /// There is no sound device: Play only marks the source as playing.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying never turns false again in this stub; Unity clears it when the clip ends
            // or Stop is called.
            isPlaying = true;
        }
    }

    /// <summary>
    /// Nothing is drawn: Play only marks the system as playing.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public sealed class Canvas : Behaviour
    {
        // Rects here are worked out when they are read, so there is nothing to bring up to date.
        public static void ForceUpdateCanvases()
        {
        }
    }
}
