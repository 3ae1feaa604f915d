// Stand-in for UnityEngine.Camera (headless): main, orthographic projection on the Screen, and the point conversions.
// Orthographic (default): sx = W/2 + (x − Cx)·(H/2)/size, sy = H/2 + (y − Cy)·(H/2)/size, sz = z − Cz, and the inverse.
// The camera's rotation is not applied (it looks down +z, as a 2D game's camera does).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;

		// The first enabled Camera on an active GameObject tagged "MainCamera", or null.
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.CompareTag("MainCamera"))
					{
						return c;
					}
				}
				return null;
			}
		}

		// World units per screen pixel at distance d in front of the camera.
		private float UnitsPerPixel(float d)
		{
			float halfHeight = orthographic ? orthographicSize : d * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			return halfHeight / (Screen.height * 0.5f);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float d = position.z - c.z;
			float upp = UnitsPerPixel(d);
			return new Vector3(Screen.width * 0.5f + (position.x - c.x) / upp, Screen.height * 0.5f + (position.y - c.y) / upp, d);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float upp = UnitsPerPixel(position.z);
			return new Vector3(c.x + (position.x - Screen.width * 0.5f) * upp, c.y + (position.y - Screen.height * 0.5f) * upp, c.z + position.z);
		}
	}
}
