// Stand-in for UnityEngine.JsonUtility (Unity engine): hands on to System.Text.Json with public fields
// included, so the shape is Unity's ({"x":1.0,...}).
using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new UnityFloatConverter() }
        };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options);

        /// <summary>Floats as Unity writes them: 1.0, 0.5.</summary>
        private sealed class UnityFloatConverter : JsonConverter<float>
        {
            public override float Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
                reader.GetSingle();

            public override void Write(Utf8JsonWriter writer, float value, JsonSerializerOptions options)
            {
                string text = value.ToString("R", CultureInfo.InvariantCulture);
                writer.WriteRawValue(value % 1 == 0 && !text.Contains("E") ? text + ".0" : text);
            }
        }
    }
}
