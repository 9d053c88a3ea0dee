// Stand-in for UnityEngine.JsonUtility: hands on to System.Text.Json over public fields. A class
// with no parameterless constructor is made without running a constructor, as Unity does.
using System;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = MakeOptions();

        static JsonSerializerOptions MakeOptions()
        {
            var resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(info =>
            {
                if (info.Kind == JsonTypeInfoKind.Object && info.Type.IsClass && info.Type.GetConstructor(Type.EmptyTypes) == null)
                {
                    Type type = info.Type;
                    info.CreateObject = () => RuntimeHelpers.GetUninitializedObject(type);
                }
            });
            return new JsonSerializerOptions { IncludeFields = true, TypeInfoResolver = resolver };
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
