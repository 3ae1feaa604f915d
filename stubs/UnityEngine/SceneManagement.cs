// Stand-in for the Unity engine (headless): UnityEngine.SceneManagement (scenes are builders registered in code).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		readonly World.SceneSlot m_Slot;

		internal Scene(World.SceneSlot slot)
		{
			m_Slot = slot;
		}

		public string name
		{
			get { return m_Slot == null ? null : m_Slot.name; }
		}

		public int buildIndex
		{
			get { return m_Slot == null ? -1 : m_Slot.buildIndex; }
		}

		public int handle
		{
			get { return m_Slot == null ? 0 : m_Slot.handle; }
		}

		public static bool operator ==(Scene a, Scene b)
		{
			return a.handle == b.handle;
		}

		public static bool operator !=(Scene a, Scene b)
		{
			return a.handle != b.handle;
		}

		public override bool Equals(object other)
		{
			return other is Scene && (Scene)other == this;
		}

		public override int GetHashCode()
		{
			return handle;
		}
	}

	public static class SceneManager
	{
		static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();

		// Registers a scene: its builder creates the scene's objects in code. The build index is the order of registration.
		public static void AddScene(string name, Action build)
		{
			s_Scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static Scene GetActiveScene()
		{
			return new Scene(World.active);
		}

		// At the end of the current frame (at once when no scene has been loaded yet): every root object not kept by
		// DontDestroyOnLoad is destroyed, then the builder runs; Awake/OnEnable of the new objects follow the build.
		public static void LoadScene(string sceneName)
		{
			for (int i = 0; i < s_Scenes.Count; i++)
			{
				if (s_Scenes[i].Key == sceneName)
				{
					World.RequestScene(i);
					return;
				}
			}
			Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= s_Scenes.Count)
			{
				Debug.LogError("Cannot load scene: Invalid scene index " + sceneBuildIndex);
				return;
			}
			World.RequestScene(sceneBuildIndex);
		}

		internal static string NameOf(int buildIndex)
		{
			return s_Scenes[buildIndex].Key;
		}

		internal static Action BuilderOf(int buildIndex)
		{
			return s_Scenes[buildIndex].Value;
		}

		internal static void Clear()
		{
			s_Scenes.Clear();
		}
	}
}
