// Stand-in for the game engine (Unity): only the members that the three scripts call, and the few
// that the example needs to do the engine's part. It renders nothing and plays no sound.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class GameObject
    {
        private readonly List<Component> components = new List<Component>();
        public string name;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) { this.name = name; }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    }

    // Plays to no device: each Play writes one line naming its GameObject.
    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine($"(sound: {gameObject.name})");
        }

        public void Stop() => isPlaying = false;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // The upper bound is excluded.
        public static int Range(int min, int max) => random.Next(min, max);

        // Both bounds are included.
        public static float Range(float min, float max) => min + (max - min) * (random.Next(0x1000001) / (float)0x1000000);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // The host sets deltaTime before each frame.
    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { None, Alpha0 }

    // The host sets keyDown to the key that went down in the frame it runs.
    public static class Input
    {
        public static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key) => key == keyDown;
    }

    // Keeps its values in a plain text file in the working directory, one "key=value" a line.
    public static class PlayerPrefs
    {
        private const string path = "playerprefs.txt";

        private static Dictionary<string, string> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        private static void Set(string key, IFormattable value)
        {
            var prefs = Read();
            var text = value.ToString(null, CultureInfo.InvariantCulture);
            if (prefs.TryGetValue(key, out var old) && old == text) return;
            prefs[key] = text;
            File.WriteAllLines(path, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }

        private static string Get(string key) => Read().GetValueOrDefault(key, "0");

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static int GetInt(string key) => int.Parse(Get(key), CultureInfo.InvariantCulture);
        public static float GetFloat(string key) => float.Parse(Get(key), CultureInfo.InvariantCulture);
        public static bool HasKey(string key) => Read().ContainsKey(key);
    }
}
