// Stand-in for UnityEngine's Time, Application, Screen, Debug, PlayerPrefs and JsonUtility,
// written for this project. The host program sets the paths and the screen; PlayerPrefs live in a
// JSON file under persistentDataPath; JsonUtility goes through System.Text.Json on public fields.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static Rect safeArea { get; set; } = new Rect(0f, 0f, 1920f, 1080f);

        public static Resolution currentResolution
        {
            // refreshRate is always 60, and width and height copy Screen's here, whereas Unity
            // reports the display's actual current mode.
            get { return new Resolution { width = width, height = height, refreshRate = 60 }; }
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = ".";
        public static string streamingAssetsPath { get; set; } = "StreamingAssets";
        public static string version { get; set; } = "1.0.0";
        public static int targetFrameRate { get; set; } = -1;

        public static SystemLanguage systemLanguage
        {
            // Only French or English can come out: any other UI culture gives English, where Unity
            // reports the device's own language.
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "fr" ? SystemLanguage.French : SystemLanguage.English; }
        }

        public static void OpenURL(string url)
        {
            EngineHost.OpenURLHandler?.Invoke(url);
        }

        public static void Quit()
        {
            EngineHost.QuitHandler?.Invoke();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }
    }

    public static class PlayerPrefs
    {
        internal const string FileName = "PlayerPrefs.json";

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        private static JsonObject Load()
        {
            try
            {
                return JsonNode.Parse(File.ReadAllText(FilePath)) as JsonObject ?? new JsonObject();
            }
            catch (Exception)
            {
                return new JsonObject();
            }
        }

        private static void Save(JsonObject prefs)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, prefs.ToJsonString());
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            JsonNode node = Load()[key];
            int value;
            return node is JsonValue v && v.TryGetValue(out value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            JsonNode node = Load()[key];
            string value;
            return node is JsonValue v && v.TryGetValue(out value) ? value : defaultValue;
        }

        public static void DeleteKey(string key)
        {
            JsonObject prefs = Load();
            if (prefs.Remove(key))
            {
                Save(prefs);
            }
        }

        public static void DeleteAll()
        {
            Save(new JsonObject());
        }
    }

    public static class JsonUtility
    {
        private sealed class NullAsEmptyString : JsonConverter<string>
        {
            public override bool HandleNull
            {
                get { return true; }
            }

            public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                return reader.TokenType == JsonTokenType.Null ? null : reader.GetString();
            }

            public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
            {
                writer.WriteStringValue(value ?? string.Empty);
            }
        }

        private static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            IgnoreReadOnlyProperties = true,
            Converters = { new NullAsEmptyString() },
            TypeInfoResolver = new System.Text.Json.Serialization.Metadata.DefaultJsonTypeInfoResolver
            {
                Modifiers = { PublicFieldsOnly }
            }
        };

        // Unity serializes fields, not properties.
        private static void PublicFieldsOnly(System.Text.Json.Serialization.Metadata.JsonTypeInfo info)
        {
            if (info.Kind != System.Text.Json.Serialization.Metadata.JsonTypeInfoKind.Object)
            {
                return;
            }
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                // Only public fields remain, whereas Unity also writes private fields marked with
                // SerializeField.
                if (!(info.Properties[i].AttributeProvider is System.Reflection.FieldInfo))
                {
                    info.Properties.RemoveAt(i);
                }
            }
        }

        public static string ToJson(object obj)
        {
            return obj == null ? string.Empty : JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            try
            {
                return JsonSerializer.Deserialize(json, type, s_Options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }

        public static void FromJsonOverwrite(string json, object target)
        {
            object source = FromJson(json, target.GetType());
            if (source == null)
            {
                return;
            }
            foreach (System.Reflection.FieldInfo f in target.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                // Every public field is copied from a newly deserialized object, so a field the
                // JSON leaves out is reset to what a new instance holds; Unity's FromJsonOverwrite
                // leaves such fields as they were.
                f.SetValue(target, f.GetValue(source));
            }
        }
    }
}
