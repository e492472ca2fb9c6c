// Plain stand-in for the Unity engine: time, input, physics rays, PlayerPrefs (kept in a file the host names),
// Application, Screen, Resources (blank placeholder clips) and Debug. Each thing a player would see or hear is
// printed as one line through Host.Log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            get { return Host.FrameTime; }
        }

        public static float time
        {
            get { return Host.time; }
        }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return Host.pointer; }
        }

        public static bool GetKey(KeyCode key)
        {
            return key != KeyCode.None && Host.heldKey == key;
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 is ever reported down in this stub; Unity also reports buttons 1 and
            // 2.
            return button == 0 && Host.mouseDown;
        }

        public static float GetAxis(string axis)
        {
            // Any other axis name gives 0 in this stub, where Unity throws an ArgumentException
            // for an axis that is not set up.
            return axis == "Mouse X" ? Host.pointerDelta.x : axis == "Mouse Y" ? Host.pointerDelta.y : 0;
        }
    }

    public static class Physics
    {
        /// <summary>The ray hits the object that the pointer pressed, if it still has an enabled collider.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            // The ray argument is ignored in this stub; Unity casts it through the colliders of
            // the scene.
            GameObject go = Host.pressed;
            bool ok = go != null && go.activeInHierarchy && go.GetComponent<Collider>() != null && go.GetComponent<Collider>().enabled;
            hit = new RaycastHit { transform = ok ? go.transform : null };
            return ok;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Log("log " + message);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum SystemLanguage
    {
        Belarusian,
        Catalan,
        English,
        Italian,
        Portuguese,
        Russian,
        Spanish,
        Ukrainian,
        Unknown
    }

    public static class Application
    {
        static readonly Dictionary<string, SystemLanguage> languages = new Dictionary<string, SystemLanguage>
        {
            { "be", SystemLanguage.Belarusian }, { "ca", SystemLanguage.Catalan }, { "en", SystemLanguage.English },
            { "it", SystemLanguage.Italian }, { "pt", SystemLanguage.Portuguese }, { "ru", SystemLanguage.Russian },
            { "es", SystemLanguage.Spanish }, { "uk", SystemLanguage.Ukrainian }
        };

        /// <summary>The device language, from the LANG environment variable (ru_RU.UTF-8 gives Russian).</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                SystemLanguage found;
                return languages.TryGetValue(lang.Length >= 2 ? lang.Substring(0, 2) : lang, out found) ? found : SystemLanguage.Unknown;
            }
        }

        public static void LoadLevel(string name)
        {
            Host.RequestScene(name);
        }

        public static void LoadLevel(int index)
        {
            Host.RequestScene(Host.SceneAt(index));
        }

        public static void OpenURL(string url)
        {
            Host.Log("url " + url);
        }

        public static void Quit()
        {
            Host.Log("quit");
            Host.QuitRequested = true;
        }
    }

    public static class Resources
    {
        /// <summary>No art ships: every path gives a blank placeholder clip of one second.</summary>
        public static Object Load(string path)
        {
            // A path with no asset still gives a clip in this stub, where Unity returns null.
            return new AudioClip { name = path };
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string path;

        internal static void Open(string file)
        {
            path = file;
            values.Clear();
            if (file != null && File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('\t')))
                {
                    values[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
                }
            }
        }

        static void Write(string key, string value)
        {
            values[key] = value;
            Host.Log("prefs " + key + " = " + value);
            if (path != null)
            {
                File.WriteAllLines(path, values.Select(v => v.Key + "\t" + v.Value));
            }
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Write(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return values.ContainsKey(key) && int.TryParse(values[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Write(key, value);
        }

        public static string GetString(string key)
        {
            return values.ContainsKey(key) ? values[key] : "";
        }
    }
}
