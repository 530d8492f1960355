// Stand-in for Unity's Resources and PlayerPrefs: assets read from the build's Resources folder
// (JSON text, ScriptableObjects by Unity's field rule) and prefabs the host registered; art
// (sprites, clips, textures, fonts) is not shipped, so each is a blank placeholder of its name;
// player preferences kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        public static string folder = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            var prefab = Engine.Prefab(path);
            if (prefab != null && type.IsAssignableFrom(typeof(GameObject))) return prefab;
            if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Texture2D) || type == typeof(Font))
            {
                var art = (Object)Activator.CreateInstance(type);
                art.name = Path.GetFileName(path);
                return art;
            }
            var file = Path.Combine(folder, path + ".json");
            if (!File.Exists(file)) return null;
            string text = File.ReadAllText(file);
            // Only a file ending in .json is found here, while Unity also serves text assets from
            // other extensions such as .txt or .bytes.
            if (type == typeof(TextAsset) || type == typeof(Object)) return new TextAsset(text) { name = Path.GetFileName(path) };
            if (!typeof(ScriptableObject).IsAssignableFrom(type)) return null;
            var asset = (Object)JsonUtility.Read(JsonDocument.Parse(text).RootElement, type);
            asset.name = Path.GetFileName(path);
            return asset;
        }

    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_PREFS_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".pianotiles");
                return Path.Combine(dir, "playerprefs.json");
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        /// Forgets what was read, so the next call reads the file again.
        public static void Reload() { values = null; }

        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
        /// <summary>
        /// Changes stay in memory until Save is called; Unity also writes them to disk when the
        /// application quits, which this stub never does.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    /// Unity's JSON rule: public and [SerializeField] fields, arrays and lists; no dictionaries.
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            var buffer = new MemoryStream();
            using (var writer = new Utf8JsonWriter(buffer)) Write(writer, obj);
            return System.Text.Encoding.UTF8.GetString(buffer.ToArray());
        }

        public static T FromJson<T>(string json) { return (T)Read(JsonDocument.Parse(json).RootElement, typeof(T)); }

        static void Write(Utf8JsonWriter w, object value)
        {
            switch (value)
            {
                case null: w.WriteNullValue(); return;
                case string s: w.WriteStringValue(s); return;
                case bool b: w.WriteBooleanValue(b); return;
                case int i: w.WriteNumberValue(i); return;
                case long l: w.WriteNumberValue(l); return;
                case float f: w.WriteNumberValue(f); return;
                case double d: w.WriteNumberValue(d); return;
                // Enums are written by name here, unlike Unity's JsonUtility, which writes their
                // numeric values.
                case Enum e: w.WriteStringValue(e.ToString()); return;
                case System.Collections.IList list:
                    w.WriteStartArray();
                    foreach (var item in list) Write(w, item);
                    w.WriteEndArray();
                    return;
            }
            w.WriteStartObject();
            foreach (var f in Serialization.Fields(value.GetType()))
            {
                w.WritePropertyName(f.Name);
                Write(w, f.GetValue(value));
            }
            w.WriteEndObject();
        }

        internal static object Read(JsonElement e, Type type)
        {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (type.IsEnum) return Enum.Parse(type, e.ValueKind == JsonValueKind.Number ? e.GetRawText() : e.GetString());
            if (type == typeof(int)) return e.GetInt32();
            if (type == typeof(float)) return (float)e.GetDouble();
            if (type == typeof(long)) return e.GetInt64();
            if (type == typeof(double)) return e.GetDouble();
            if (type == typeof(bool)) return e.GetBoolean();
            // A hex colour string is accepted here; Unity's JsonUtility reads a Color only as an
            // object with r, g, b and a fields.
            if (type == typeof(Color) && e.ValueKind == JsonValueKind.String) { ColorUtility.TryParseHtmlString(e.GetString(), out var c); return c; }
            if (type.IsArray)
            {
                var items = e.EnumerateArray().ToList();
                var array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(Read(items[i], type.GetElementType()), i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (var item in e.EnumerateArray()) list.Add(Read(item, type.GetGenericArguments()[0]));
                return list;
            }
            var obj = Serialization.New(type);
            foreach (var f in Serialization.Fields(type))
                if (e.TryGetProperty(f.Name, out var v)) f.SetValue(obj, Read(v, f.FieldType));
            return obj;
        }
    }
}
