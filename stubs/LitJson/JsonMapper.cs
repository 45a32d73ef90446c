// Stand-in for LitJson.JsonMapper: hands on to System.Text.Json, mapping public fields only.
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace LitJson
{
    public static class JsonMapper
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers = { KeepFieldsOnly }
            }
        };

        public static T ToObject<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }

        /// <summary>
        /// Keeps fields only, so public properties are never filled, unlike LitJson, which also
        /// maps writable public properties.
        /// </summary>
        private static void KeepFieldsOnly(JsonTypeInfo typeInfo)
        {
            if (typeInfo.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            for (int i = typeInfo.Properties.Count - 1; i >= 0; i--)
            {
                if (!(typeInfo.Properties[i].AttributeProvider is FieldInfo))
                {
                    typeInfo.Properties.RemoveAt(i);
                }
            }
        }
    }
}
