// The small steps the scene and prefab builders repeat: objects, UI pieces, scene-wired buttons and the generic field fill.
using System;
using System.Reflection;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

internal static class Kit
{
	// A root object, inactive while it is built (its behaviours wake when the builder activates it).
	public static GameObject Root(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		Add(go, components);
		return go;
	}

	// "Main Camera": tagged MainCamera, orthographic, size 9.6 (1080x1920 at 100 px per unit), at (0, 0, -10).
	public static Camera MainCamera()
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0, 0, -10);
		Camera camera = go.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 9.6f;
		return camera;
	}

	// A Canvas with its CanvasScaler (reference 1080x1920), scaled 0.01 so that one canvas pixel is 0.01 world unit.
	public static GameObject CanvasRoot(string name)
	{
		GameObject go = Root(name, typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler));
		go.transform.localScale = new Vector3(0.01f, 0.01f, 1);
		CanvasScaler scaler = go.GetComponent<CanvasScaler>();
		scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
		scaler.referenceResolution = new Vector2(1080, 1920);
		return go;
	}

	// A child object; it is parented before its components are added, so nothing wakes under an inactive parent.
	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		Add(go, components);
		return go;
	}

	// A child at a world position (sprites, positions of the board).
	public static GameObject Child(GameObject parent, string name, Vector3 position, params Type[] components)
	{
		GameObject go = Child(parent, name, components);
		go.transform.position = position;
		return go;
	}

	// A UI object that only carries a RectTransform.
	public static GameObject Ui(GameObject parent, string name, bool active = true)
	{
		GameObject go = Child(parent, name, typeof(RectTransform));
		go.SetActive(active);
		return go;
	}

	public static Text Label(GameObject parent, string name)
	{
		return Child(parent, name, typeof(Text)).GetComponent<Text>();
	}

	public static Image Img(GameObject parent, string name)
	{
		return Child(parent, name, typeof(Image)).GetComponent<Image>();
	}

	// A Button, with a child Text named textName when given (the "Text → parent Button" pattern the panels read).
	public static Button Btn(GameObject parent, string name, string textName = null)
	{
		Button button = Child(parent, name, typeof(Button)).GetComponent<Button>();
		if (textName != null)
		{
			Label(button.gameObject, textName);
		}
		return button;
	}

	// Scene wiring: what the Inspector's On Click () list holds.
	public static Button Click(Button button, UnityAction call)
	{
		UnityEventTools.AddPersistentListener(button.onClick, call);
		return button;
	}

	public static Button Click(Button button, UnityAction<int> call, int argument)
	{
		UnityEventTools.AddIntPersistentListener(button.onClick, call, argument);
		return button;
	}

	// Texts named after the given names, one per name, in hierarchy order.
	public static void Labels(GameObject parent, params string[] names)
	{
		foreach (string name in names)
		{
			Label(parent, name);
		}
	}

	public static GameObject At(GameObject go, float x, float y)
	{
		go.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
		return go;
	}

	// The one generic step: every still-null public field of a Unity object type gets a new child object named after
	// the field, carrying that component (a GameObject field gets a plain object with a RectTransform).
	public static void FillNullFields(MonoBehaviour owner, params string[] skip)
	{
		foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (Array.IndexOf(skip, f.Name) >= 0 || !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
			{
				continue;
			}
			if ((UnityEngine.Object)f.GetValue(owner) != null)
			{
				continue;
			}
			if (f.FieldType == typeof(GameObject))
			{
				f.SetValue(owner, Ui(owner.gameObject, f.Name));
			}
			else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
			{
				GameObject go = Child(owner.gameObject, f.Name, f.FieldType);
				f.SetValue(owner, go.GetComponent(f.FieldType));
			}
		}
	}

	private static void Add(GameObject go, Type[] components)
	{
		foreach (Type t in components)
		{
			if (go.GetComponent(t) == null)
			{
				go.AddComponent(t);
			}
		}
	}
}
