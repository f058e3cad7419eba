// Stands in for Unity's engine: the frame loop that the host drives, time, input, randomness and Resources.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        public static void Load() => Call(GameObject.scene.ToList(), "Awake");

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            foreach (Behaviour behaviour in GameObject.scene.SelectMany(g => g.components.OfType<Behaviour>()).ToList())
            {
                if (behaviour.destroyed)
                    continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                Call(behaviour, "Update");
            }
            Input.keysDown.Clear();
        }

        public static void Clear()
        {
            GameObject.scene.ToList().ForEach(Object.Destroy);
            Resources.loaded.Clear();
            Input.axes.Clear();
            Time.timeScale = 1;
        }

        internal static void Call(IEnumerable<GameObject> objects, string method)
        {
            foreach (Behaviour behaviour in objects.SelectMany(g => g.components.OfType<Behaviour>()).ToList())
            {
                Call(behaviour, method);
            }
        }

        static void Call(Behaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, System.Type.EmptyTypes)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1;
    }

    public enum KeyCode
    {
        UpArrow, DownArrow, LeftArrow, RightArrow, W, A, S, D
    }

    public static class Input
    {
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>
        /// An axis with no entry gives 0 here; Unity throws an ArgumentException for an axis that
        /// is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// Draws from [0, 1) and never returns 1; Unity's Random.value can also return 1.
        /// </summary>
        public static float value => (float)random.NextDouble();

        public static int Range(int min, int max) => random.Next(min, max);

        public static float Range(float min, float max) => min + value * (max - min);
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static string root = Path.Combine(System.AppContext.BaseDirectory, "Assets", "Resources");

        public static void Register(string path, GameObject prefab)
        {
            foreach (GameObject g in prefab.Tree())
            {
                GameObject.scene.Remove(g);
            }
            loaded[path] = prefab;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out Object asset) && File.Exists(Path.Combine(root, path + ".json")))
            {
                asset = (Object)JsonSerializer.Deserialize(File.ReadAllText(Path.Combine(root, path + ".json")), typeof(T), new JsonSerializerOptions { IncludeFields = true });
                asset.name = Path.GetFileName(path);
                loaded[path] = asset;
            }
            return asset as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            // A missing folder makes Directory.GetFiles throw here, where Unity's LoadAll returns
            // an empty array.
            return Directory.GetFiles(Path.Combine(root, path), "*.json").Order()
                .Select(file => Load<T>(path + "/" + Path.GetFileNameWithoutExtension(file))).ToArray();
        }
    }
}
