// Stand-in for Unity's 2D rendering (headless): Bounds, Texture/Texture2D, Sprite, Shader, Material, Renderer,
// SpriteRenderer, SpriteMask, ParticleSystem, ParticleSystemRenderer. Nothing is drawn; the state the code sets is kept.
// A placeholder sprite is 100x100 px at 100 pixels per unit (1x1 world unit, pivot at its centre).
// Renderer.bounds = the sprite's bounds scaled by transform.lossyScale, centred on transform.position (rotation ignored).
using System;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.extents = size * 0.5f;
		}

		public Vector3 size
		{
			get { return extents * 2f; }
			set { extents = value * 0.5f; }
		}

		public Vector3 min
		{
			get { return center - extents; }
		}

		public Vector3 max
		{
			get { return center + extents; }
		}

		public bool Contains(Vector3 point)
		{
			Vector3 a = min;
			Vector3 b = max;
			return point.x >= a.x && point.x <= b.x && point.y >= a.y && point.y <= b.y && point.z >= a.z && point.z <= b.z;
		}

		public override string ToString()
		{
			return "Center: " + center + ", Extents: " + extents;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		// The blank placeholder (missing art): 100x100.
		private Texture2D() : this(100, 100)
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		private Texture2D m_Texture;
		private Rect m_Rect;
		private Vector2 m_Pivot;
		private float m_PixelsPerUnit;

		// The blank placeholder (missing art): 100x100 px, 100 pixels per unit, pivot at the centre.
		internal Sprite() : this(null, new Rect(0, 0, 100, 100), new Vector2(50, 50), 100f)
		{
		}

		private Sprite(Texture2D texture, Rect rect, Vector2 pivotPixels, float pixelsPerUnit)
		{
			m_Texture = texture;
			m_Rect = rect;
			m_Pivot = pivotPixels;
			m_PixelsPerUnit = pixelsPerUnit;
		}

		// pivot is normalized (0..1) as in Unity; Sprite.pivot is then in pixels.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite(texture, rect, new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit);
		}

		public Texture2D texture
		{
			get { return m_Texture; }
		}

		public Rect rect
		{
			get { return m_Rect; }
		}

		public Vector2 pivot
		{
			get { return m_Pivot; }
		}

		public float pixelsPerUnit
		{
			get { return m_PixelsPerUnit; }
		}

		// Local bounds in world units, relative to the pivot.
		public Bounds bounds
		{
			get
			{
				float w = m_Rect.width / m_PixelsPerUnit;
				float h = m_Rect.height / m_PixelsPerUnit;
				Vector3 c = new Vector3((m_Rect.width * 0.5f - m_Pivot.x) / m_PixelsPerUnit, (m_Rect.height * 0.5f - m_Pivot.y) / m_PixelsPerUnit, 0f);
				return new Bounds(c, new Vector3(w, h, 0f));
			}
		}
	}

	public class Shader : Object
	{
		private Shader()
		{
		}

		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		internal Renderer owner;

		// The blank placeholder (missing asset).
		private Material() : this((Shader)null)
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
			this.name = shader == null ? "" : shader.name;
		}

		public Material(Material source)
		{
			this.shader = source.shader;
			this.color = source.color;
			this.name = source.name;
		}
	}

	public class Renderer : Component
	{
		private bool m_Enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public Material sharedMaterial;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public bool isVisible
		{
			get { return m_Enabled && gameObject.activeInHierarchy; }
		}

		// This renderer's own copy of its material, made on first use (as Unity does).
		public Material material
		{
			get
			{
				if (sharedMaterial == null || !ReferenceEquals(sharedMaterial.owner, this))
				{
					Material m = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
					m.name = (sharedMaterial != null ? sharedMaterial.name : "Default-Material") + " (Instance)";
					m.owner = this;
					sharedMaterial = m;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}

		// The local bounds of what is drawn (in world units, before the transform's scale); zero-sized by default.
		internal virtual Bounds localBounds
		{
			get { return new Bounds(Vector3.zero, Vector3.zero); }
		}

		public Bounds bounds
		{
			get
			{
				Bounds b = localBounds;
				Vector3 s = transform.lossyScale;
				Vector3 p = transform.position;
				Vector3 c = new Vector3(p.x + b.center.x * s.x, p.y + b.center.y * s.y, p.z + b.center.z * s.z);
				Vector3 size = b.size;
				return new Bounds(c, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
			}
		}

		internal static Bounds SpriteBounds(Sprite sprite, bool flipX, bool flipY)
		{
			if (sprite == null)
			{
				return new Bounds(Vector3.zero, Vector3.zero);
			}
			Bounds b = sprite.bounds;
			b.center = new Vector3(flipX ? -b.center.x : b.center.x, flipY ? -b.center.y : b.center.y, b.center.z);
			return b;
		}
	}

	public enum SpriteMaskInteraction
	{
		None = 0,
		VisibleInsideMask = 1,
		VisibleOutsideMask = 2
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
		public bool flipY;
		public SpriteMaskInteraction maskInteraction = SpriteMaskInteraction.None;

		internal override Bounds localBounds
		{
			get { return SpriteBounds(sprite, flipX, flipY); }
		}
	}

	public class SpriteMask : Renderer
	{
		public Sprite sprite;

		internal override Bounds localBounds
		{
			get { return SpriteBounds(sprite, false, false); }
		}
	}

	public class ParticleSystemRenderer : Renderer
	{
	}

	// Play/Stop/Pause/Clear keep the state (no particles are simulated); withChildren also drives the child systems.
	public class ParticleSystem : Component
	{
		[NonSerialized]
		private bool m_Playing;
		[NonSerialized]
		private bool m_Paused;

		public bool isPlaying
		{
			get { return m_Playing && !m_Paused; }
		}

		public bool isPaused
		{
			get { return m_Paused; }
		}

		public bool isStopped
		{
			get { return !m_Playing && !m_Paused; }
		}

		public void Play()
		{
			Play(true);
		}

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				ps.m_Playing = true;
				ps.m_Paused = false;
			}
		}

		public void Stop()
		{
			Stop(true);
		}

		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				ps.m_Playing = false;
				ps.m_Paused = false;
			}
		}

		public void Pause()
		{
			Pause(true);
		}

		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem ps in Systems(withChildren))
			{
				if (ps.m_Playing)
				{
					ps.m_Paused = true;
				}
			}
		}

		public void Clear()
		{
			Clear(true);
		}

		public void Clear(bool withChildren)
		{
		}

		private ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new ParticleSystem[] { this };
		}
	}
}
