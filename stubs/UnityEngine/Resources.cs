// Stand-in for Unity's Resources, TextAsset and JsonUtility: assets are read from the Resources
// folder that the game's build copies beside its output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		/// <summary>TextAsset: the file's text; ScriptableObject: filled from path + ".json"; AudioClip: a silent placeholder.</summary>
		public static T Load<T>(string path) where T : Object
		{
			string key = typeof(T).Name + ":" + path;
			Object cached;
			if (s_Cache.TryGetValue(key, out cached)) return (T)cached;
			Object asset = null;
			string file = Path.Combine(Root, path);
			if (typeof(T) == typeof(AudioClip))
			{
				// Any AudioClip path gives a new silent clip, even with no file behind it. Unity
				// returns null for a missing asset.
				asset = new AudioClip();
			}
			else if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
			{
				if (File.Exists(file + ".json"))
				{
					asset = ScriptableObject.CreateInstance(typeof(T));
					JsonUtility.FromJsonOverwrite(File.ReadAllText(file + ".json"), asset);
				}
			}
			else if (typeof(T) == typeof(TextAsset) && Directory.Exists(Path.GetDirectoryName(file)))
			{
				string[] found = Directory.GetFiles(Path.GetDirectoryName(file), Path.GetFileName(file) + ".*");
				if (found.Length > 0) asset = new TextAsset { text = File.ReadAllText(found[0]) };
			}
			if (asset == null) return null;
			asset.name = Path.GetFileName(path);
			s_Cache[key] = asset;
			return (T)asset;
		}
	}

	/// <summary>Fills public and [SerializeField] fields: numbers, strings, arrays, nested classes and Vector3.</summary>
	public static class JsonUtility
	{
		public static void FromJsonOverwrite(string json, object target)
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) Fill(target, doc.RootElement);
		}

		static void Fill(object target, JsonElement json)
		{
			for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					JsonElement value;
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && json.TryGetProperty(f.Name, out value))
						f.SetValue(target, Read(f.FieldType, value, f.GetValue(target)));
				}
			}
		}

		static object Read(Type type, JsonElement json, object current)
		{
			if (type == typeof(string)) return json.GetString();
			if (type.IsPrimitive) return Convert.ChangeType(json.GetDouble(), type);
			if (type.IsArray)
			{
				Array array = Array.CreateInstance(type.GetElementType(), json.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in json.EnumerateArray()) array.SetValue(Read(type.GetElementType(), item, null), i++);
				return array;
			}
			object obj = current ?? Activator.CreateInstance(type, true);
			Fill(obj, json);
			return obj;
		}
	}
}
