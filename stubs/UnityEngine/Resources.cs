// Stand-in for the Unity engine (headless): Resources (prefabs are builders registered in code; other assets are blank placeholders).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Func<GameObject>> s_Makers = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<KeyValuePair<Type, string>, Object> s_Placeholders = new Dictionary<KeyValuePair<Type, string>, Object>();

		// Registers a prefab: make() builds it on its first Load, outside every scene (no Awake, not found by Find, never updated,
		// kept across scene loads). Its activeSelf stays as make() left it, so clones copy it.
		public static void AddPrefab(string path, Func<GameObject> make)
		{
			s_Makers[path] = make;
			s_Prefabs.Remove(path);
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		// GameObject: the registered prefab (null when none). A component type: that component on the prefab's root.
		// Any other asset type: a blank placeholder of that type named after the path, the same one on every Load.
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null)
			{
				return null;
			}
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
			{
				return LoadPrefab(path);
			}
			if (typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				GameObject prefab = LoadPrefab(path);
				return prefab == null ? null : prefab.GetComponent(systemTypeInstance);
			}
			if (systemTypeInstance.IsAbstract || !typeof(Object).IsAssignableFrom(systemTypeInstance))
			{
				return null;
			}
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(systemTypeInstance, path);
			Object asset;
			if (!s_Placeholders.TryGetValue(key, out asset))
			{
				asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
				asset.name = path;
				s_Placeholders[key] = asset;
			}
			return asset;
		}

		static GameObject LoadPrefab(string path)
		{
			GameObject prefab;
			if (s_Prefabs.TryGetValue(path, out prefab) && prefab != null)
			{
				return prefab;
			}
			Func<GameObject> make;
			if (!s_Makers.TryGetValue(path, out make))
			{
				return null;
			}
			World.prefabDepth++;
			try
			{
				prefab = make();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				prefab = null;
			}
			finally
			{
				World.prefabDepth--;
			}
			s_Prefabs[path] = prefab;
			return prefab;
		}

		internal static void Clear()
		{
			s_Makers.Clear();
			s_Prefabs.Clear();
			s_Placeholders.Clear();
		}
	}
}
