// Stand-in for UnityEngine's static services: Time, Debug, PlayerPrefs, Screen, Application, Input,
// Resources, SceneManager, the coroutine yield types and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Host.frameTime; } }
        public static float time { get { return (float)Host.time; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Host.Format decides how the message object turns into text, so formatting may not
            // match Unity's console output.
            Host.Log(Host.Format(message));
        }

        public static void LogError(object message)
        {
            // Errors go into the same log as ordinary messages and are marked only by this text
            // prefix. Unity logs them with the error log type instead.
            Host.Log("[error] " + Host.Format(message));
        }
    }

    /// <summary>An in-memory store for the whole run; each key keeps the type it was set with.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary, so they are gone when the process ends. Unity
        /// writes PlayerPrefs to disk and keeps them between runs.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out var v) && v is int i ? i : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static float GetFloat(string key)
        {
            return values.TryGetValue(key, out var v) && v is float f ? f : 0f;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed at 1920 by 1080 unless the host sets them. Unity reports the real screen
        /// or window size. Camera uses these sizes for its orthographic conversions.
        /// </summary>
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    public static class Application
    {
        /// <summary>The product version, from the host program's own version setting.</summary>
        public static string version { get; set; }
    }

    public enum KeyCode { LeftArrow, RightArrow }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Reads the state the host sets for the current frame.</summary>
    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Host.held.Contains(key.ToString());
        }

        public static bool GetButtonUp(string buttonName)
        {
            return Host.released.Contains(buttonName);
        }

        public static bool GetMouseButton(int button)
        {
            // Only the left button (0) is ever reported. Right and middle buttons always read as
            // not held here, unlike Unity.
            return button == 0 && Host.mouseHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && Host.mouseReleased;
        }

        public static Vector3 mousePosition { get { return Host.mousePosition; } }

        /// <summary>
        /// At most one touch exists in this stub, taken from the host's optional touch. Unity
        /// reports every finger on the screen.
        /// </summary>
        public static int touchCount { get { return Host.touch.HasValue ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || !Host.touch.HasValue) throw new ArgumentException("Index out of bounds.");
            return Host.touch.Value;
        }
    }

    /// <summary>Loads the JSON assets under Resources/ in the program's folder: one file per asset,
    /// its "class" and its field values; the file name is the asset's name.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, List<Object>> loaded = new Dictionary<string, List<Object>>();

        internal static void Clear()
        {
            loaded.Clear();
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out var assets))
            {
                assets = new List<Object>();
                var dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
                if (Directory.Exists(dir))
                    foreach (var file in Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                        assets.Add(Load(file));
                loaded[path] = assets;
            }
            return assets.OfType<T>().ToArray();
        }

        static Object Load(string file)
        {
            using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                var root = doc.RootElement;
                var type = Host.FindType(root.GetProperty("class").GetString());
                var asset = (Object)Host.Create(type);
                asset.name = Path.GetFileNameWithoutExtension(file);
                foreach (var p in root.EnumerateObject())
                {
                    if (p.Name == "class") continue;
                    var field = type.GetField(p.Name);
                    if (field == null) throw new InvalidDataException(file + ": " + type.Name + " has no field " + p.Name);
                    field.SetValue(asset, Convert(p.Value, field.FieldType));
                }
                Host.AwakeAsset(asset);
                return asset;
            }
        }

        static object Convert(JsonElement e, Type t)
        {
            if (t == typeof(string)) return e.GetString();
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt32());
            if (t.IsPrimitive) return System.Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
            if (t == typeof(Sprite)) return e.ValueKind == JsonValueKind.Null ? null : new Sprite { name = e.GetString() };
            if (t.IsArray)
            {
                var items = e.EnumerateArray().Select(x => Convert(x, t.GetElementType())).ToArray();
                var array = Array.CreateInstance(t.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (System.Collections.IList)Activator.CreateInstance(t);
                foreach (var x in e.EnumerateArray()) list.Add(Convert(x, t.GetGenericArguments()[0]));
                return list;
            }
            throw new InvalidDataException("Resources can't read a " + t.Name);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// This stub drops the header text. Unity's HeaderAttribute keeps it in a header field for
        /// the inspector to draw.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>Only the namespace is imported by the scripts.</summary>
    public static class Assert
    {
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
        /// <summary>The scene loads at the end of the current frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Host.RequestScene(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Host.RequestScene(Host.SceneName(sceneBuildIndex));
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.activeScene };
        }
    }
}
