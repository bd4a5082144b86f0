// Stand-in for UnityEngine.JsonUtility (Unity engine API), written from the project's call sites.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	/// <summary>
	/// JSON of the engine's serialised fields: public instance fields and [SerializeField] non-public ones
	/// (base classes first, in declaration order), skipping static, readonly, const and [NonSerialized]
	/// fields, properties and unsupported types (dictionaries, interfaces, nested collections...).
	/// Supported: primitives, strings, enums (as their number), [Serializable] classes and structs, the
	/// engine value types, and List&lt;T&gt; / T[] of these. Engine Object references are written as null and
	/// not read. Output is compact. Safe from any thread (the only shared state is the field cache).
	/// </summary>
	public static class JsonUtility
	{
		/// <summary>Nesting limit for serialised classes, as in the engine.</summary>
		private const int C_MAX_DEPTH = 10;

		private static readonly ConcurrentDictionary<Type, FieldInfo[]> fieldCache = new ConcurrentDictionary<Type, FieldInfo[]>();

		#region Public API
		public static string ToJson(object obj)
		{
			if (obj == null)
			{
				return "";
			}
			return WriteObject(obj, obj.GetType(), 0).ToString(Formatting.None);
		}

		/// <summary>
		/// Builds T with its own constructor (so field initialisers hold where the JSON lacks a field), then
		/// overwrites the fields present. Throws on invalid JSON.
		/// </summary>
		public static T FromJson<T>(string json)
		{
			JObject root = Parse(json);
			object result = CreateInstance(typeof(T));
			Populate(result, typeof(T), root, 0);
			return (T)result;
		}

		/// <summary>Overwrites the fields of objectToOverwrite that the JSON holds; the others keep their values.</summary>
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			Populate(objectToOverwrite, objectToOverwrite.GetType(), Parse(json), 0);
		}
		#endregion

		#region Field selection
		private static FieldInfo[] GetSerializedFields(Type pType) => fieldCache.GetOrAdd(pType, CollectFields);

		private static FieldInfo[] CollectFields(Type pType)
		{
			List<Type> chain = new List<Type>();
			for (Type t = pType; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				// The engine's own object classes (Object, ScriptableObject, MonoBehaviour...) add no fields.
				if (IsEngineObject(t) && t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal))
				{
					break;
				}
				chain.Insert(0, t);
			}

			List<FieldInfo> fields = new List<FieldInfo>();
			foreach (Type t in chain)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
					{
						continue;
					}
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
					{
						continue;
					}
					if (!IsSupported(f.FieldType, true))
					{
						continue;
					}
					fields.Add(f);
				}
			}
			return fields.ToArray();
		}

		private static bool IsSupported(Type pType, bool pAllowCollection)
		{
			if (IsLeaf(pType) || IsEngineObject(pType) || pType == typeof(Rect))
			{
				return true;
			}
			Type element = GetElementType(pType);
			if (element != null)
			{
				return pAllowCollection && IsSupported(element, false);
			}
			return IsSerializableComposite(pType);
		}

		private static bool IsLeaf(Type pType) =>
			pType == typeof(string) || pType.IsEnum || (pType.IsPrimitive && pType != typeof(char) && pType != typeof(IntPtr) && pType != typeof(UIntPtr));

		private static bool IsEngineObject(Type pType) => typeof(Object).IsAssignableFrom(pType);

		private static bool IsSerializableComposite(Type pType) =>
			(pType.IsClass || (pType.IsValueType && !pType.IsPrimitive && !pType.IsEnum))
			&& !pType.IsAbstract && !pType.IsInterface && !typeof(Delegate).IsAssignableFrom(pType)
			&& pType.IsDefined(typeof(SerializableAttribute), false)
			&& !typeof(IEnumerable).IsAssignableFrom(pType);

		/// <summary>Element type of T[] or List&lt;T&gt;, else null.</summary>
		private static Type GetElementType(Type pType)
		{
			if (pType.IsArray)
			{
				return pType.GetArrayRank() == 1 ? pType.GetElementType() : null;
			}
			if (pType.IsGenericType && pType.GetGenericTypeDefinition() == typeof(List<>))
			{
				return pType.GetGenericArguments()[0];
			}
			return null;
		}

		private static object CreateInstance(Type pType)
		{
			if (pType.IsValueType)
			{
				return Activator.CreateInstance(pType);
			}
			if (pType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				return Activator.CreateInstance(pType, true);
			}
			return RuntimeHelpers.GetUninitializedObject(pType);
		}
		#endregion

		#region Writing
		private static JObject WriteObject(object pValue, Type pType, int pDepth)
		{
			JObject json = new JObject();
			if (pType == typeof(Rect))
			{
				Rect rect = (Rect)pValue;
				json.Add("x", new JValue(rect.x));
				json.Add("y", new JValue(rect.y));
				json.Add("width", new JValue(rect.width));
				json.Add("height", new JValue(rect.height));
				return json;
			}
			foreach (FieldInfo f in GetSerializedFields(pType))
			{
				if (pDepth >= C_MAX_DEPTH && IsSerializableComposite(f.FieldType) && !f.FieldType.IsValueType)
				{
					continue;
				}
				json.Add(f.Name, WriteValue(f.GetValue(pValue), f.FieldType, pDepth));
			}
			return json;
		}

		private static JToken WriteValue(object pValue, Type pType, int pDepth)
		{
			if (pType == typeof(string))
			{
				// The engine has no null string: it writes "".
				return new JValue((string)pValue ?? "");
			}
			if (pType.IsEnum)
			{
				return new JValue(Convert.ChangeType(pValue, Enum.GetUnderlyingType(pType)));
			}
			if (pType.IsPrimitive)
			{
				return new JValue(pValue);
			}
			if (IsEngineObject(pType))
			{
				return JValue.CreateNull();
			}
			Type element = GetElementType(pType);
			if (element != null)
			{
				JArray array = new JArray();
				if (pValue != null)
				{
					foreach (object item in (IEnumerable)pValue)
					{
						array.Add(WriteValue(item, element, pDepth));
					}
				}
				return array;
			}
			// The engine has no null for serialised classes: a null one is written with default values.
			return WriteObject(pValue ?? CreateInstance(pType), pType, pDepth + 1);
		}
		#endregion

		#region Reading
		private static JObject Parse(string pJson)
		{
			using (JsonTextReader reader = new JsonTextReader(new StringReader(pJson)))
			{
				reader.DateParseHandling = DateParseHandling.None;
				reader.FloatParseHandling = FloatParseHandling.Double;
				JToken root = JToken.ReadFrom(reader);
				while (reader.Read())
				{
					if (reader.TokenType != JsonToken.Comment)
					{
						throw new ArgumentException("JSON parse error: additional text after the root value.");
					}
				}
				if (!(root is JObject rootObject))
				{
					throw new ArgumentException("JSON must represent an object type.");
				}
				return rootObject;
			}
		}

		/// <summary>Overwrites the fields of pTarget (boxed if a struct) that pJson holds.</summary>
		private static void Populate(object pTarget, Type pType, JObject pJson, int pDepth)
		{
			foreach (FieldInfo f in GetSerializedFields(pType))
			{
				if (IsEngineObject(f.FieldType) || !pJson.TryGetValue(f.Name, out JToken token))
				{
					continue;
				}
				f.SetValue(pTarget, ReadValue(token, f.FieldType, f.GetValue(pTarget), pDepth));
			}
		}

		private static float ReadFloat(JObject pJson, string pName, float pDefault) =>
			pJson.TryGetValue(pName, out JToken token) && token.Type != JTokenType.Null ? token.ToObject<float>() : pDefault;

		private static object ReadValue(JToken pToken, Type pType, object pCurrent, int pDepth)
		{
			if (pToken.Type == JTokenType.Null)
			{
				return pCurrent ?? (pType.IsValueType ? CreateInstance(pType) : null);
			}
			if (pType == typeof(string))
			{
				return (string)pToken;
			}
			if (pType.IsEnum)
			{
				return Enum.ToObject(pType, pToken.ToObject(Enum.GetUnderlyingType(pType)));
			}
			if (pType.IsPrimitive)
			{
				return pToken.ToObject(pType);
			}
			if (pType == typeof(Rect))
			{
				Rect rect = pCurrent is Rect r ? r : new Rect();
				if (pToken is JObject rectJson)
				{
					rect.x = ReadFloat(rectJson, "x", rect.x);
					rect.y = ReadFloat(rectJson, "y", rect.y);
					rect.width = ReadFloat(rectJson, "width", rect.width);
					rect.height = ReadFloat(rectJson, "height", rect.height);
				}
				return rect;
			}
			Type element = GetElementType(pType);
			if (element != null)
			{
				if (!(pToken is JArray array))
				{
					return pCurrent;
				}
				if (pType.IsArray)
				{
					Array result = Array.CreateInstance(element, array.Count);
					for (int i = 0; i < array.Count; i++)
					{
						result.SetValue(ReadValue(array[i], element, null, pDepth), i);
					}
					return result;
				}
				IList list = (IList)Activator.CreateInstance(pType);
				foreach (JToken item in array)
				{
					list.Add(ReadValue(item, element, null, pDepth));
				}
				return list;
			}
			if (!(pToken is JObject json) || pDepth >= C_MAX_DEPTH)
			{
				return pCurrent ?? (pType.IsValueType ? CreateInstance(pType) : null);
			}
			object target = pCurrent ?? CreateInstance(pType);
			Populate(target, pType, json, pDepth + 1);
			return target;
		}
		#endregion
	}
}
