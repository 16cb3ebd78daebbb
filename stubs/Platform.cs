// Stand-in for the Unity engine, not the engine: input, the screen, quality, quitting and scene
// loading.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Tab, Escape, I, K, N }

    /// <summary>Keys and buttons are down for the one frame after the example presses them.</summary>
    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        internal static HashSet<string> buttons = new HashSet<string>(), nextButtons = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static float wheel, nextWheel;

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);

        public static float GetAxis(string axisName) =>
            axisName == "Mouse ScrollWheel" ? wheel : axes.TryGetValue(axisName, out var v) ? v : 0f;

        internal static void NextFrame()
        {
            keys = nextKeys;
            nextKeys = new HashSet<KeyCode>();
            buttons = nextButtons;
            nextButtons = new HashSet<string>();
            wheel = nextWheel;
            nextWheel = 0f;
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    /// <summary>A display with three modes, showing 1920 x 1080 full screen at start.</summary>
    public static class Screen
    {
        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 }
        };

        public static Resolution currentResolution { get; private set; } = new Resolution { width = 1920, height = 1080 };
        public static bool fullScreen { get; set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        internal static int level;
        public static void SetQualityLevel(int index) => level = index;
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the scene's objects go and the scene at this index is built.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}
