// Stand-in for Unity's 2D rendering (headless): Bounds, Sprite, Shader, Material, Renderer,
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
		}

		public Vector3 min
		{
			get { return center - extents; }
		}

		public Vector3 max
		{
			get { return center + extents; }
		}
	}

	public class Sprite : Object
	{
		private Rect m_Rect;
		private Vector2 m_Pivot;
		private float m_PixelsPerUnit;

		// The blank placeholder (missing art): 100x100 px, 100 pixels per unit, pivot at the centre.
		internal Sprite() : this(new Rect(100, 100), new Vector2(50, 50), 100f)
		{
		}

		private Sprite(Rect rect, Vector2 pivotPixels, float pixelsPerUnit)
		{
			m_Rect = rect;
			m_Pivot = pivotPixels;
			m_PixelsPerUnit = pixelsPerUnit;
		}

		public Rect rect
		{
			get { return m_Rect; }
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
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		internal Renderer owner;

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
		public int sortingOrder;
		public Material sharedMaterial;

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
		VisibleInsideMask = 1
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

	// No particles are simulated: Play does nothing.
	public class ParticleSystem : Component
	{
		public void Play()
		{
		}
	}
}
