// Stand-in for the Unity engine (headless): Object.Instantiate, copying a hierarchy the way Unity's serialization does.
//
// Copied: public and [SerializeField] fields of serializable types on the project's classes (and their bases down to
// MonoBehaviour); every instance field not marked [NonSerialized] on classes of this assembly (built-in components and
// assets). References to objects inside the copied hierarchy point at the copies; arrays and List<T> become new collections;
// [Serializable] plain classes are deep-copied; UnityEvents keep only their persistent calls (UnityEventBase.CloneForInstantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
	/// <summary>
	/// Copies by reading and writing fields with reflection instead of going through Unity's
	/// serializer, so no ISerializationCallbackReceiver methods run on the original or the copy,
	/// unlike Unity, whose Instantiate calls OnBeforeSerialize and OnAfterDeserialize.
	/// </summary>
	internal static class Cloner
	{
		static readonly object Skip = new object();
		const int MaxDepth = 10;
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Instantiate(Object original, Transform parent, bool hasPose, Vector3 position, Quaternion rotation)
		{
			if (Object.IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject srcRoot = original as GameObject;
			if (srcRoot == null && original is Component)
			{
				srcRoot = ((Component)original).gameObject;
			}
			if (srcRoot == null)
			{
				return CloneAsset(original);
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> sources = new List<GameObject>();
			World.Walk(srcRoot.m_Transform, sources, true);
			foreach (GameObject s in sources)
			{
				GameObject c = new GameObject(s.name, false, s.m_Transform is RectTransform);
				c.tag = s.tag;
				c.layer = s.layer;
				c.SetActiveSelfRaw(s.activeSelf);
				map[s] = c;
				map[s.m_Transform] = c.m_Transform;
				CopyTransform(s.m_Transform, c.m_Transform);
				if (!ReferenceEquals(s, srcRoot))
				{
					Transform p = (Transform)map[s.m_Transform.m_Parent];
					c.m_Transform.m_Parent = p;
					p.m_Children.Add(c.m_Transform);
				}
			}

			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			foreach (GameObject s in sources)
			{
				foreach (Component comp in s.m_Components)
				{
					if (comp is Transform || comp.m_Destroyed)
					{
						continue;
					}
					Component copy;
					try
					{
						copy = (Component)Activator.CreateInstance(comp.GetType(), true);
					}
					catch (TargetInvocationException e)
					{
						Debug.LogException(e.InnerException ?? e);
						continue;
					}
					((GameObject)map[s]).AttachRaw(copy);
					if (comp is Behaviour)
					{
						((Behaviour)copy).m_Enabled = ((Behaviour)comp).m_Enabled;
					}
					map[comp] = copy;
					pairs.Add(new KeyValuePair<Component, Component>(comp, copy));
				}
			}
			foreach (KeyValuePair<Component, Component> pair in pairs)
			{
				CopyFields(pair.Key, pair.Value, map, 0);
			}

			GameObject root = (GameObject)map[srcRoot];
			root.name = srcRoot.name + "(Clone)";
			Transform rt = root.m_Transform;
			if (!Object.IsNull(parent))
			{
				rt.m_Parent = parent;
				parent.m_Children.Add(rt);
			}
			else
			{
				root.m_Slot = World.CreationSlot;
				root.m_Slot.roots.Add(rt);
			}
			if (hasPose)
			{
				rt.position = position;
				rt.rotation = rotation;
			}
			else if (Object.IsNull(parent))
			{
				rt.position = srcRoot.m_Transform.position;
				rt.rotation = srcRoot.m_Transform.rotation;
			}
			Life.Activate(root);
			Object result;
			return map.TryGetValue(original, out result) ? result : root;
		}

		static void CopyTransform(Transform src, Transform dst)
		{
			dst.m_LocalPosition = src.m_LocalPosition;
			dst.m_LocalRotation = src.m_LocalRotation;
			dst.m_LocalScale = src.m_LocalScale;
			RectTransform a = src as RectTransform;
			RectTransform b = dst as RectTransform;
			if (a != null && b != null)
			{
				b.m_SizeDelta = a.m_SizeDelta;
				b.m_Pivot = a.m_Pivot;
			}
		}

		// Instantiate of an asset (Sprite, Material, ...): a copy of its fields.
		static Object CloneAsset(Object original)
		{
			Object copy = (Object)Create(original.GetType());
			CopyFields(original, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static object Create(Type t)
		{
			if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				return Activator.CreateInstance(t, true);
			}
			return RuntimeHelpers.GetUninitializedObject(t);
		}

		static bool IsEngineType(Type t)
		{
			return t.Assembly == typeof(Object).Assembly;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(ValueType) && !Messages.IsEngineBase(t); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in FieldsOf(t))
				{
					object v = CloneValue(f.GetValue(src), map, depth, engine);
					if (!ReferenceEquals(v, Skip))
					{
						f.SetValue(dst, v);
					}
				}
			}
		}

		// The fields Unity's serialization would write for this class (all but [NonSerialized] ones for engine classes).
		static FieldInfo[] FieldsOf(Type t)
		{
			lock (s_Fields)
			{
				FieldInfo[] fields;
				if (s_Fields.TryGetValue(t, out fields))
				{
					return fields;
				}
				bool engine = IsEngineType(t);
				List<FieldInfo> list = new List<FieldInfo>();
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral)
					{
						continue;
					}
					if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !IsSerializable(f.FieldType, true)))
					{
						continue;
					}
					list.Add(f);
				}
				fields = list.ToArray();
				s_Fields[t] = fields;
				return fields;
			}
		}

		// Unity's rule for a serialized field's type.
		static bool IsSerializable(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsArray)
			{
				return allowCollection && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), false);
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				return allowCollection && IsSerializable(t.GetGenericArguments()[0], false);
			}
			if (t.IsInterface || t.IsAbstract || t.IsPointer || typeof(Delegate).IsAssignableFrom(t) || (t.Namespace != null && t.Namespace.StartsWith("System")))
			{
				return false;
			}
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static Object Remap(Object o, Dictionary<Object, Object> map)
		{
			Object m;
			return !ReferenceEquals(o, null) && map.TryGetValue(o, out m) ? m : o;
		}

		static object CloneValue(object v, Dictionary<Object, Object> map, int depth, bool engine)
		{
			// A null field of a [Serializable] plain-class type stays null in the copy, unlike
			// Unity, whose serializer gives the copy a new instance with default values.
			if (v == null)
			{
				return null;
			}
			Object uo = v as Object;
			if (!ReferenceEquals(uo, null))
			{
				return Remap(uo, map);
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string)
			{
				return v;
			}
			if (v is Delegate)
			{
				return Skip;
			}
			UnityEventBase ev = v as UnityEventBase;
			if (ev != null)
			{
				return ev.CloneForInstantiate(o => Remap(o, map));
			}
			if (depth >= MaxDepth)
			{
				return Skip;
			}
			if (t.IsArray)
			{
				Array a = (Array)v;
				if (a.Rank != 1)
				{
					return engine ? a.Clone() : Skip;
				}
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = CloneValue(a.GetValue(i), map, depth + 1, engine);
					if (!ReferenceEquals(e, Skip))
					{
						copy.SetValue(e, i);
					}
				}
				return copy;
			}
			if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(List<>) || t.GetGenericTypeDefinition() == typeof(Dictionary<,>)))
			{
				object copy = Activator.CreateInstance(t);
				IDictionary dict = v as IDictionary;
				if (dict != null)
				{
					foreach (DictionaryEntry e in dict)
					{
						((IDictionary)copy)[CloneValue(e.Key, map, depth + 1, engine)] = CloneValue(e.Value, map, depth + 1, engine);
					}
					return copy;
				}
				foreach (object e in (IList)v)
				{
					object c = CloneValue(e, map, depth + 1, engine);
					((IList)copy).Add(ReferenceEquals(c, Skip) ? null : c);
				}
				return copy;
			}
			if (t.IsValueType)
			{
				if (IsEngineType(t))
				{
					return v;
				}
				// MemberwiseClone keeps every field of the struct, [NonSerialized] and
				// unserialized private ones included, and only the serialized ones are then copied
				// over; in Unity such fields of a copied struct come back as their defaults.
				object copy = s_MemberwiseClone.Invoke(v, null);
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace != null && t.Namespace.StartsWith("System")))
			{
				object copy = Create(t);
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return engine ? v : Skip;
		}
	}
}
