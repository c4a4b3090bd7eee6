// Stand-in for the Unity engine (not Unity's code): the frame loop, scene loading, time, screen,
// input, storage and logging, with the entry points that the console host uses to set them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>One frame as Unity runs it; the host calls Run for each frame.</summary>
    public static class PlayerLoop
    {
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void Run()
        {
            GL.quadColor = null;
            List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                if (Alive(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Alive(b)))
            {
                Send(behaviour, "Update");
            }
            foreach (var coroutine in MonoBehaviour.coroutines.ToList())
            {
                if (coroutine.Key.destroyed || !coroutine.Value.MoveNext())
                {
                    MonoBehaviour.coroutines.Remove(coroutine);
                }
            }
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            }
            foreach (Object obj in GameObject.pendingDestroys.ToList())
            {
                if (obj is GameObject gameObject)
                {
                    gameObject.DestroyNow();
                }
                else
                {
                    Send((Component)obj, "OnDestroy");
                    ((Component)obj).gameObject.components.Remove((Component)obj);
                    obj.destroyed = true;
                }
            }
            GameObject.pendingDestroys.Clear();
            SceneManager.Apply();
            Input.mouseWasHeld = Input.mouseHeld;
        }

        static bool Alive(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>Calls a message method (Awake, Start, Update, OnDestroy) of the component's most derived type;
        /// an exception is printed, as Unity logs it, and the frame goes on.</summary>
        internal static void Send(Component component, string message)
        {
            string key = component.GetType().FullName + "." + message;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = component.GetType(); method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = method;
            }
            try
            {
                method?.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        /// <summary>The host's fixed frame time.</summary>
        public static float deltaTime = 1f / 60;
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public enum KeyCode
    {
        LeftArrow,
        RightArrow,
        UpArrow,
        DownArrow
    }

    /// <summary>The left mouse button, the pointer and the keys, as the host holds them.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        internal static bool mouseWasHeld;

        public static bool GetMouseButtonDown(int button) { return mouseHeld && !mouseWasHeld; }

        public static bool GetMouseButtonUp(int button) { return !mouseHeld && mouseWasHeld; }

        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }

        /// <summary>"Horizontal" from the left and right arrows, else "Vertical" from down and up.</summary>
        public static float GetAxis(string axisName)
        {
            bool horizontal = axisName == "Horizontal";
            return (GetKey(horizontal ? KeyCode.RightArrow : KeyCode.UpArrow) ? 1 : 0)
                - (GetKey(horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow) ? 1 : 0);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static bool quitCalled;

        public static void Quit() { quitCalled = true; }
    }

    /// <summary>Kept in the file that the host opens, so that it outlives a restart.</summary>
    public static class PlayerPrefs
    {
        public class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static string file;
        static Store store = new Store();

        /// <summary>Reads the file where it exists; with no file, nothing is written.</summary>
        public static void Open(string path)
        {
            file = path;
            store = File.Exists(path) ? (Store)JsonUtility.FromJson(File.ReadAllText(path), typeof(Store)) : new Store();
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue) { return store.ints.TryGetValue(key, out int value) ? value : defaultValue; }

        public static string GetString(string key) { return store.strings.TryGetValue(key, out string value) ? value : ""; }

        public static void SetInt(string key, int value) { store.ints[key] = value; Save(); }

        public static void SetString(string key, string value) { store.strings[key] = value; Save(); }

        public static void DeleteKey(string key)
        {
            store.ints.Remove(key);
            store.strings.Remove(key);
            Save();
        }

        static void Save()
        {
            if (file != null)
            {
                File.WriteAllText(file, JsonUtility.ToJson(store));
            }
        }
    }

    /// <summary>Over public fields, as Unity's serializer; properties are left out.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
        };

        static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind == JsonTypeInfoKind.Object)
            {
                foreach (JsonPropertyInfo property in info.Properties.Where(p => !(p.AttributeProvider is FieldInfo)).ToList())
                {
                    info.Properties.Remove(property);
                }
            }
        }

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

        /// <summary>Throws on an empty string, as Unity's parser does.</summary>
        public static object FromJson(string json, Type type) { return JsonSerializer.Deserialize(json, type, options); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>For the host: a prefab added here leaves the scene and stays an asset.</summary>
        public static void Add(string path, GameObject prefab)
        {
            prefab.MakeAsset();
            assets[path] = prefab;
        }

        public static T Load<T>(string path) where T : Object { return assets.TryGetValue(path, out Object asset) ? asset as T : null; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>For the host: what makes each scene's content, by the scene's name.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;

        /// <summary>Applied at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { pending = sceneName; }

        /// <summary>Every object not kept by DontDestroyOnLoad goes, then the scene's content is made.</summary>
        internal static void Apply()
        {
            if (pending == null)
            {
                return;
            }
            string sceneName = pending;
            pending = null;
            foreach (GameObject obj in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList())
            {
                obj.DestroyNow();
            }
            scenes[sceneName]();
        }
    }
}
