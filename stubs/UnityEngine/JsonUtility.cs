// Stand-in for the Unity engine (headless): JsonUtility (public and [SerializeField] fields, no properties) over System.Text.Json.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	/// <summary>
	/// Fields qualify here by their visibility and attributes alone, unlike Unity, which also skips
	/// any field whose type is not marked [Serializable]; here such nested types are read as well.
	/// </summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions s_Options = CreateOptions();

		static JsonSerializerOptions CreateOptions()
		{
			DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
			resolver.Modifiers.Add(FieldsOnly);
			JsonSerializerOptions options = new JsonSerializerOptions();
			options.IncludeFields = true;
			options.AllowTrailingCommas = true;
			options.TypeInfoResolver = resolver;
			return options;
		}

		// Unity's rule: the fields that are public or [SerializeField], not [NonSerialized]; no properties.
		static void FieldsOnly(JsonTypeInfo info)
		{
			if (info.Kind != JsonTypeInfoKind.Object)
			{
				return;
			}
			for (int i = info.Properties.Count - 1; i >= 0; i--)
			{
				FieldInfo f = info.Properties[i].AttributeProvider as FieldInfo;
				if (f == null || f.IsDefined(typeof(NonSerializedAttribute), false))
				{
					info.Properties.RemoveAt(i);
				}
			}
			foreach (FieldInfo f in info.Type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
			{
				if (!f.IsDefined(typeof(SerializeField), true) || f.IsDefined(typeof(NonSerializedAttribute), false))
				{
					continue;
				}
				FieldInfo field = f;
				JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
				p.Get = o => field.GetValue(o);
				p.Set = (o, v) => field.SetValue(o, v);
				info.Properties.Add(p);
			}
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
			return JsonSerializer.Deserialize(json, type, s_Options);
		}
	}
}
