// Stand-in for Unity's UnityEngine.Application, SystemLanguage, Screen, Debug and Resources (engine).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        Korean,
        Romanian,
        ChineseSimplified
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        // From the current UI culture.
        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only ko, ro and zh are told apart. A Traditional Chinese culture therefore reads
                // as ChineseSimplified, and every other language as English, unlike Unity.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ko":
                        return SystemLanguage.Korean;
                    case "ro":
                        return SystemLanguage.Romanian;
                    case "zh":
                        return SystemLanguage.ChineseSimplified;
                    default:
                        return SystemLanguage.English;
                }
            }
        }

        // The folder LABESCAPE_DATA names, else "save" in the working directory; created on demand.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("LABESCAPE_DATA");
                path = Path.GetFullPath(string.IsNullOrEmpty(path) ? "save" : path);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // The host stops after this frame.
        public static void Quit()
        {
            EngineHost.quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The fullscreen flag is ignored.
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Resources
    {
        public static T GetBuiltinResource<T>(string path) where T : Object, new()
        {
            T resource = new T();
            resource.name = path;
            return resource;
        }
    }
}
