// Stand-in for UnityEngine's Application, SystemLanguage, Screen, Input and Debug.
using System;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English,
        Vietnamese
    }

    public static class Application
    {
        // Vietnamese where LANG starts with "vi", else English.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG");
                return lang != null && lang.StartsWith("vi") ? SystemLanguage.Vietnamese : SystemLanguage.English;
            }
        }

        // Saves PlayerPrefs and ends the host's run (StandIn.Quitted).
        public static void Quit()
        {
            PlayerPrefs.Save();
            StandIn.quitted = true;
        }
    }

    public static class Screen
    {
        static int width;
        static int height;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Input
    {
        // Set by the host; screen units are world units here.
        public static Vector3 mousePosition { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }
}
