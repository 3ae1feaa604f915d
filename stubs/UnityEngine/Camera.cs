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
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
		private float m_Aspect = -1f;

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

		public float aspect
		{
			get { return m_Aspect > 0f ? m_Aspect : (float)Screen.width / Screen.height; }
			set { m_Aspect = value; }
		}

		public void ResetAspect()
		{
			m_Aspect = -1f;
		}

		public int pixelWidth
		{
			get { return Screen.width; }
		}

		public int pixelHeight
		{
			get { return Screen.height; }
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
