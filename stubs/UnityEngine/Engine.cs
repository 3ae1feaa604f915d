// Stand-in for the Unity engine (headless): the player loop (Engine, for the host and the tests), the loaded scenes,
// the behaviour lifecycle and the destroy queue.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	// The host's side of the engine: one frame, a stretch of game time, a fresh world, the app going to the background.
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		// Set by Application.Quit; the host's real-time loop ends on it, Run stops on it.
		public static bool IsQuitRequested { get; internal set; }

		// One frame: Starts, Updates, coroutines (yield null / WaitForSeconds / WWW), LateUpdates, WaitForEndOfFrame,
		// delayed destroys, a pending scene load, then the input's end of frame.
		public static void Tick(float dt)
		{
			Time.Advance(dt);
			World.inFrame = true;
			try
			{
				Input.BeginFrame();
				Life.RunStarts();
				Life.Broadcast(Messages.Update, null);
				Coroutine.ResumeFrame();
				Life.Broadcast(Messages.LateUpdate, null);
				Coroutine.ResumeEndOfFrame();
				World.ProcessDestroyQueue();
				World.LoadPendingScene();
				Input.EndFrame();
			}
			finally
			{
				World.inFrame = false;
			}
		}

		// Ticks at 1/60 s until that much game time has passed (stops early once Application.Quit was called).
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / (double)FrameTime - 1e-4);
			for (int i = 0; i < frames && !IsQuitRequested; i++)
			{
				Tick(FrameTime);
			}
		}

		// Destroys every object without callbacks and clears time, scenes and their builders, prefabs, placeholders,
		// input, the PlayerPrefs cache, the quit flag and the coroutines. Log handlers of destroyed objects are dropped.
		public static void Reset()
		{
			World.Clear();
			Time.Reset();
			SceneManager.Clear();
			Resources.Clear();
			Input.ClearAll();
			PlayerPrefs.DropCache();
			Application.ResetState();
			Screen.Reset();
			Social.Reset();
			IsQuitRequested = false;
		}

		// The app goes to the background (true) or comes back (false): OnApplicationPause on every enabled behaviour.
		public static void Pause(bool paused)
		{
			Life.Broadcast(Messages.OnApplicationPause, new object[] { paused });
		}
	}

	internal static class World
	{
		internal sealed class SceneSlot
		{
			internal string name;
			internal int buildIndex;
			internal bool loaded;
			internal int handle;
			internal readonly List<Transform> roots = new List<Transform>();
		}

		internal static SceneSlot active;       // the loaded scene
		internal static SceneSlot dontDestroy;  // DontDestroyOnLoad
		internal static SceneSlot prefabs;      // outside every scene: prefabs made by Resources
		internal static int deferDepth;         // > 0 while a scene builder runs: Awake/OnEnable wait
		internal static int prefabDepth;        // > 0 while a prefab is made: new objects go to the prefab space
		internal static bool inFrame;
		internal static bool sceneLoaded;       // a scene was loaded since the last reset
		internal static int pendingScene = -1;
		internal static readonly List<Behaviour> startQueue = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> s_DestroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly HashSet<object> s_Destroying = new HashSet<object>(ReferenceEqualityComparer.Instance);
		static int s_NextHandle;

		static World()
		{
			Clear();
		}

		internal static SceneSlot CreationSlot
		{
			get { return prefabDepth > 0 ? prefabs : active; }
		}

		internal static SceneSlot NewSlot(string name, int buildIndex, bool loaded)
		{
			SceneSlot s = new SceneSlot();
			s.name = name;
			s.buildIndex = buildIndex;
			s.loaded = loaded;
			s.handle = ++s_NextHandle;
			return s;
		}

		internal static void Clear()
		{
			foreach (SceneSlot slot in new SceneSlot[] { active, dontDestroy, prefabs })
			{
				if (slot == null)
				{
					continue;
				}
				foreach (Transform root in slot.roots)
				{
					List<GameObject> all = new List<GameObject>();
					Walk(root, all, true);
					foreach (GameObject go in all)
					{
						foreach (Component c in go.m_Components)
						{
							c.m_Destroyed = true;
						}
						go.m_Destroyed = true;
					}
				}
				slot.loaded = false;
			}
			active = NewSlot("", -1, true);
			dontDestroy = NewSlot("DontDestroyOnLoad", -1, true);
			prefabs = NewSlot("", -1, false);
			deferDepth = 0;
			prefabDepth = 0;
			sceneLoaded = false;
			pendingScene = -1;
			startQueue.Clear();
			foreach (Coroutine c in coroutines)
			{
				c.m_Done = true;
			}
			coroutines.Clear();
			s_DestroyQueue.Clear();
			s_Destroying.Clear();
		}

		// Depth-first, parent before children; inactive branches are skipped unless includeInactive.
		internal static void Walk(Transform t, List<GameObject> list, bool includeInactive)
		{
			if (!includeInactive && !t.m_GameObject.activeSelf)
			{
				return;
			}
			list.Add(t.m_GameObject);
			for (int i = 0; i < t.m_Children.Count; i++)
			{
				Walk(t.m_Children[i], list, includeInactive);
			}
		}

		// Every object of the loaded scenes in hierarchy order: the active scene, then DontDestroyOnLoad.
		internal static List<GameObject> LoadedObjects(bool includeInactive)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (SceneSlot slot in new SceneSlot[] { active, dontDestroy })
			{
				foreach (Transform root in slot.roots.ToArray())
				{
					Walk(root, list, includeInactive);
				}
			}
			return list;
		}

		internal static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			int i = IndexOfRef(list, item);
			if (i >= 0)
			{
				list.RemoveAt(i);
			}
		}

		internal static int IndexOfRef<T>(List<T> list, T item) where T : class
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (ReferenceEquals(list[i], item))
				{
					return i;
				}
			}
			return -1;
		}

		internal static void KeepOnLoad(GameObject root)
		{
			if (root.m_Slot != active || root.m_Destroyed)
			{
				return;
			}
			RemoveRef(active.roots, root.m_Transform);
			root.m_Slot = dontDestroy;
			dontDestroy.roots.Add(root.m_Transform);
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			s_DestroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeAsDouble + Math.Max(0f, delay)));
		}

		internal static void ProcessDestroyQueue()
		{
			for (int round = 0; round < 100; round++)
			{
				double now = Time.timeAsDouble + 1e-6;
				List<Object> due = new List<Object>();
				for (int i = 0; i < s_DestroyQueue.Count; i++)
				{
					if (s_DestroyQueue[i].Value <= now)
					{
						due.Add(s_DestroyQueue[i].Key);
						s_DestroyQueue.RemoveAt(i);
						i--;
					}
				}
				if (due.Count == 0)
				{
					return;
				}
				foreach (Object o in due)
				{
					DestroyNow(o);
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj) || s_Destroying.Contains(obj))
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyGameObject(go);
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				s_Destroying.Add(c);
				Behaviour b = c as Behaviour;
				if (b != null)
				{
					Life.Disable(b);
					Life.CallOnDestroy(b);
				}
				Coroutine.StopAll(c as MonoBehaviour);
				RemoveRef(c.m_GameObject.m_Components, c);
				c.m_Destroyed = true;
				s_Destroying.Remove(c);
				return;
			}
			obj.m_Destroyed = true;
		}

		// OnDisable of the whole hierarchy, then OnDestroy of every behaviour that had Awake, then gone.
		static void DestroyGameObject(GameObject go)
		{
			s_Destroying.Add(go);
			List<GameObject> all = new List<GameObject>();
			Walk(go.m_Transform, all, true);
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					if (c is Behaviour)
					{
						Life.Disable((Behaviour)c);
					}
				}
			}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					if (c is Behaviour)
					{
						Life.CallOnDestroy((Behaviour)c);
					}
				}
			}
			go.m_Transform.Detach();
			all.Clear();
			Walk(go.m_Transform, all, true);
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components)
				{
					Coroutine.StopAll(c as MonoBehaviour);
					c.m_Destroyed = true;
				}
				g.m_Destroyed = true;
			}
			s_Destroying.Remove(go);
		}

		// LoadScene: at once when no scene was loaded yet (and not inside a frame), else at the end of the frame.
		internal static void RequestScene(int buildIndex)
		{
			if (!sceneLoaded && !inFrame)
			{
				LoadSceneNow(buildIndex);
			}
			else
			{
				pendingScene = buildIndex;
			}
		}

		internal static void LoadPendingScene()
		{
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				LoadSceneNow(index);
			}
		}

		// Destroys the roots not kept by DontDestroyOnLoad, runs the builder with Awake/OnEnable held back,
		// then Awake and OnEnable per object in hierarchy order.
		static void LoadSceneNow(int buildIndex)
		{
			foreach (Transform root in active.roots.ToArray())
			{
				DestroyNow(root.m_GameObject);
			}
			active.loaded = false;
			active = NewSlot(SceneManager.NameOf(buildIndex), buildIndex, true);
			sceneLoaded = true;
			Action build = SceneManager.BuilderOf(buildIndex);
			deferDepth++;
			try
			{
				if (build != null)
				{
					build();
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				deferDepth--;
			}
			foreach (SceneSlot slot in new SceneSlot[] { active, dontDestroy })
			{
				foreach (Transform root in slot.roots.ToArray())
				{
					Life.Activate(root.m_GameObject);
				}
			}
		}
	}

	// Message names, looked up by reflection (any access level, on the class and its bases below Behaviour), cached per type.
	internal static class Messages
	{
		internal const int Awake = 0;
		internal const int OnEnable = 1;
		internal const int Start = 2;
		internal const int Update = 3;
		internal const int LateUpdate = 4;
		internal const int OnDisable = 5;
		internal const int OnDestroy = 6;
		internal const int OnApplicationPause = 7;

		static readonly string[] s_Names = { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "OnDisable", "OnDestroy", "OnApplicationPause" };
		static readonly Dictionary<Type, MethodInfo[]> s_Cache = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<string, List<MethodInfo>> s_Named = new Dictionary<string, List<MethodInfo>>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static bool IsEngineBase(Type t)
		{
			return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
		}

		internal static MethodInfo Get(Type type, int message)
		{
			MethodInfo[] methods;
			lock (s_Cache)
			{
				if (!s_Cache.TryGetValue(type, out methods))
				{
					methods = new MethodInfo[s_Names.Length];
					for (int i = 0; i < s_Names.Length; i++)
					{
						methods[i] = Find(type, s_Names[i], i == OnApplicationPause ? typeof(bool) : null);
					}
					s_Cache[type] = methods;
				}
			}
			return methods[message];
		}

		static MethodInfo Find(Type type, string name, Type parameter)
		{
			for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
					{
						continue;
					}
					ParameterInfo[] ps = m.GetParameters();
					if (parameter == null ? ps.Length == 0 : ps.Length == 1 && ps[0].ParameterType == parameter)
					{
						return m;
					}
				}
			}
			return null;
		}

		// SendMessage: a method of that name taking the value (or nothing), most derived first.
		internal static MethodInfo FindForValue(Type type, string name, object value, out object[] args)
		{
			List<MethodInfo> candidates;
			lock (s_Named)
			{
				string key = type.AssemblyQualifiedName + "|" + name;
				if (!s_Named.TryGetValue(key, out candidates))
				{
					candidates = new List<MethodInfo>();
					for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
					{
						foreach (MethodInfo m in t.GetMethods(Flags))
						{
							if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
							{
								candidates.Add(m);
							}
						}
					}
					s_Named[key] = candidates;
				}
			}
			MethodInfo noArg = null;
			foreach (MethodInfo m in candidates)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
				{
					if (noArg == null)
					{
						noArg = m;
					}
					continue;
				}
				Type pt = ps[0].ParameterType;
				if (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value))
				{
					args = new object[] { value };
					return m;
				}
				if (value is IConvertible && (pt.IsPrimitive || pt.IsEnum) && !(value is string))
				{
					try
					{
						args = new object[] { pt.IsEnum ? Enum.ToObject(pt, value) : Convert.ChangeType(value, pt) };
						return m;
					}
					catch (Exception)
					{
					}
				}
			}
			args = null;
			return noArg;
		}
	}

	internal static class Life
	{
		// Calls a message; an exception is logged (Debug.LogException) and the frame goes on, as in Unity.
		internal static object Invoke(Object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e, target);
				return null;
			}
		}

		static object Send(Behaviour b, int message)
		{
			MethodInfo m = Messages.Get(b.GetType(), message);
			return m == null ? null : Invoke(b, m, null);
		}

		// Awake (once) and OnEnable (when enabled) for a behaviour whose object is live, unless a scene build holds them back.
		internal static void AwakeAndEnable(Behaviour b)
		{
			if (World.deferDepth > 0 || b.m_Destroyed || !b.m_GameObject.IsLive)
			{
				return;
			}
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				Send(b, Messages.Awake);
				if (b.m_Destroyed || !b.m_GameObject.IsLive)
				{
					return;
				}
			}
			if (b.m_Enabled && !b.m_Live)
			{
				b.m_Live = true;
				if (!b.m_Started && !b.m_StartQueued)
				{
					b.m_StartQueued = true;
					World.startQueue.Add(b);
				}
				Send(b, Messages.OnEnable);
			}
		}

		internal static void Disable(Behaviour b)
		{
			if (b.m_Live)
			{
				b.m_Live = false;
				Send(b, Messages.OnDisable);
			}
		}

		internal static void CallOnDestroy(Behaviour b)
		{
			if (b.m_Awoken && !b.m_DestroyCalled)
			{
				b.m_DestroyCalled = true;
				Send(b, Messages.OnDestroy);
			}
		}

		// The object became active (or was created, cloned, or its scene built): Awake then OnEnable of each behaviour,
		// object by object in hierarchy order.
		internal static void Activate(GameObject root)
		{
			if (World.deferDepth > 0 || !root.IsLive)
			{
				return;
			}
			List<GameObject> list = new List<GameObject>();
			World.Walk(root.m_Transform, list, false);
			foreach (GameObject go in list)
			{
				if (!go.IsLive)
				{
					continue;
				}
				foreach (Component c in go.m_Components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b != null && ReferenceEquals(b.m_GameObject, go))
					{
						AwakeAndEnable(b);
					}
				}
			}
		}

		// The object became inactive: OnDisable of each enabled behaviour, and its coroutines stop.
		internal static void Deactivate(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			World.Walk(root.m_Transform, list, true);
			foreach (GameObject go in list)
			{
				if (go.IsLive)
				{
					continue;
				}
				foreach (Component c in go.m_Components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b != null)
					{
						Disable(b);
						Coroutine.StopAll(b as MonoBehaviour);
					}
				}
			}
		}

		internal static void RunStarts()
		{
			for (int round = 0; round < 100 && World.startQueue.Count > 0; round++)
			{
				Behaviour[] batch = World.startQueue.ToArray();
				World.startQueue.Clear();
				foreach (Behaviour b in batch)
				{
					b.m_StartQueued = false;
					if (b.m_Started || !b.m_Live || b.m_Destroyed)
					{
						continue;
					}
					b.m_Started = true;
					IEnumerator routine = Send(b, Messages.Start) as IEnumerator;
					MonoBehaviour mb = b as MonoBehaviour;
					if (routine != null && mb != null)
					{
						mb.StartCoroutine(routine);
					}
				}
			}
		}

		// Update / LateUpdate / OnApplicationPause to the enabled behaviours of the loaded scenes, in hierarchy order.
		internal static void Broadcast(int message, object[] args)
		{
			bool needsStart = message == Messages.Update || message == Messages.LateUpdate;
			List<KeyValuePair<Behaviour, MethodInfo>> calls = new List<KeyValuePair<Behaviour, MethodInfo>>();
			foreach (GameObject go in World.LoadedObjects(false))
			{
				foreach (Component c in go.m_Components)
				{
					Behaviour b = c as Behaviour;
					if (b == null || !b.m_Live || (needsStart && !b.m_Started))
					{
						continue;
					}
					MethodInfo m = Messages.Get(b.GetType(), message);
					if (m != null)
					{
						calls.Add(new KeyValuePair<Behaviour, MethodInfo>(b, m));
					}
				}
			}
			foreach (KeyValuePair<Behaviour, MethodInfo> call in calls)
			{
				if (call.Key.m_Live && !call.Key.m_Destroyed)
				{
					Invoke(call.Key, call.Value, args);
				}
			}
		}
	}
}
