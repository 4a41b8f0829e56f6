// Stand-in for the Unity engine (no registry serves it): log, player preferences, scene loading
// and the UI image, kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void Log(object message, Object context) => Console.WriteLine(message);

        // Draws nothing: there is no renderer.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static void SetString(string key, string value) => values[key] = value;

        public static string GetString(string key, string defaultValue = "") => values.GetValueOrDefault(key, defaultValue);
    }

    public static class Application
    {
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        // Unloads the open scene's objects; no scene files exist, so the new scene starts empty.
        public static void LoadScene(string sceneName)
        {
            GameObject.scene.Clear();
            active.name = sceneName;
            Debug.Log("Loaded scene " + sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1;

        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp01(value);
        }
    }
}
