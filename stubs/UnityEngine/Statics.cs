// Stand-in for the Unity engine (UnityEngine): time, input, application, resources and the other static services.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<string> Pressed = new HashSet<string>();

        public static string inputString { get; internal set; } = string.Empty;

        public static bool GetButtonDown(string buttonName)
        {
            // A button name that was never set up just gives false here, unlike Unity, which
            // throws an ArgumentException for an undefined button.
            return Pressed.Contains(buttonName);
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name)
        {
            Engine.PendingLevel = name;
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    // Assets the host registered, else files under Resources/ beside the program: .xml a TextAsset, .png a Sprite
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!Assets.TryGetValue(path, out Object asset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                if (File.Exists(file + ".xml"))
                    asset = new TextAsset(File.ReadAllText(file + ".xml"));
                else if (File.Exists(file + ".png"))
                    asset = new Sprite();
                else
                    return null;

                asset.name = Path.GetFileName(path);
                Assets[path] = asset;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public enum TextAnchor
    {
        UpperLeft
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        // What was drawn this frame
        public static readonly List<string> Labels = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            // Only the text is recorded, and position and style are ignored, unlike Unity, which
            // draws the label on screen.
            Labels.Add(text);
        }
    }

    public static class Shader
    {
        private static readonly Dictionary<string, object> _globals = new Dictionary<string, object>();

        public static void SetGlobalFloat(string name, float value)
        {
            _globals[name] = value;
        }

        public static void SetGlobalVector(string name, Vector3 value)
        {
            _globals[name] = value;
        }

        public static float GetGlobalFloat(string name)
        {
            // A name that was never set throws KeyNotFoundException here, unlike Unity, which
            // returns 0 for an unset global float.
            return (float)_globals[name];
        }

        public static Vector3 GetGlobalVector(string name)
        {
            return (Vector3)_globals[name];
        }
    }

    public static class QualitySettings
    {
        private static int _level = 1;

        public static int GetQualityLevel()
        {
            return _level;
        }

        public static void SetQualityLevel(int index)
        {
            _level = index;
        }
    }

    // The project's layer names, which the host sets
    public static class LayerMask
    {
        public static string[] LayerNames = { "Default" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(LayerNames, layerName);
        }
    }
}
