// Stand-in for the Unity engine (headless): PlayerPrefs, kept in persistentDataPath/PlayerPrefs.json (loaded on first use, written by Save).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Values stay in memory until Save writes them, unlike Unity, which also writes preferences to
	/// disk when the application quits; nothing here saves on its own.
	/// </summary>
	public static class PlayerPrefs
	{
		public const string FileName = "PlayerPrefs.json";

		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Dictionary<string, object> s_Values;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, FileName); }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = new Dictionary<string, object>();
					string path = FilePath;
					if (File.Exists(path))
					{
						try
						{
							Store store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path));
							foreach (KeyValuePair<string, int> kv in store.ints ?? new Dictionary<string, int>())
							{
								s_Values[kv.Key] = kv.Value;
							}
							foreach (KeyValuePair<string, float> kv in store.floats ?? new Dictionary<string, float>())
							{
								s_Values[kv.Key] = kv.Value;
							}
							foreach (KeyValuePair<string, string> kv in store.strings ?? new Dictionary<string, string>())
							{
								s_Values[kv.Key] = kv.Value;
							}
						}
						catch (Exception e)
						{
							Debug.LogWarning("PlayerPrefs: could not read " + path + ": " + e.Message);
						}
					}
				}
				return s_Values;
			}
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return key != null && Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static int GetInt(string key)
		{
			return Get(key, 0);
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		// Writes the file (nothing to do before the first access).
		public static void Save()
		{
			if (s_Values == null)
			{
				return;
			}
			Store store = new Store();
			foreach (KeyValuePair<string, object> kv in s_Values)
			{
				if (kv.Value is int)
				{
					store.ints[kv.Key] = (int)kv.Value;
				}
				else if (kv.Value is float)
				{
					store.floats[kv.Key] = (float)kv.Value;
				}
				else
				{
					store.strings[kv.Key] = (string)kv.Value;
				}
			}
			string path = FilePath;
			string tmp = path + ".tmp";
			File.WriteAllText(tmp, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
			File.Move(tmp, path, true);
		}

		// For Engine.Reset: forgets unsaved values; the next access reads the file again.
		internal static void DropCache()
		{
			s_Values = null;
		}
	}
}
