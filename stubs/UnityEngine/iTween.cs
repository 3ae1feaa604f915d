// Replacement for iTween (third-party tweening library): a real tweener over frames, written from the game's calls (MoveTo/MoveBy/ScaleTo/RotateTo/RotateBy/ValueTo/ShakePosition/Stop/Count/Hash).
using System;
using System.Collections;
using UnityEngine;

// Each tween is an iTween component on the tweened GameObject, as in the real library: it advances in its own Update
// on Time.deltaTime (so it stands still while its object is inactive), waits out "delay", eases, and at the end sets
// the exact target, sends "oncomplete" (with "oncompleteparams") to "oncompletetarget" (default: the tweened object)
// and destroys itself. A tween never advances on the frame it was launched, so a callback that launches the next tween
// (ScaleUp -> ScaleDown -> ScaleUp) cannot recurse: the next one starts on a later frame.
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad,
		easeInQuart,
		easeOutQuart,
		easeOutSine,
		easeOutExpo,
		easeOutCirc,
		linear,
		easeOutBounce,
		easeOutElastic
	}

	// iTween's defaults
	private const float DefaultTime = 1f;
	private const EaseType DefaultEase = EaseType.easeOutExpo;

	private string type;
	private string method;
	private Hashtable args;
	private float time;
	private float delayLeft;
	private EaseType easeType;
	private bool isLocal;
	private int launchFrame;

	private bool started;
	private bool disposed;
	private float elapsed;

	private Vector3 fromV3;
	private Vector3 toV3;
	private Vector3 appliedV3;
	private Vector3[] pathPoints;

	private object valueFrom;
	private object valueTo;

	#region Public API

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hashTable = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		for (int i = 0; i < args.Length - 1; i += 2)
		{
			hashTable.Add(args[i], args[i + 1]);
		}
		return hashTable;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move", "to");
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, "move", "by");
	}

	public static void MoveBy(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time), "move", "by");
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "scale", "to");
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Launch(target, Hash("scale", scale, "time", time), "scale", "to");
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate", "to");
	}

	public static void RotateBy(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time), "rotate", "by");
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "value", "to");
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Hash("amount", amount, "time", time), "shake", "position");
	}

	// Stops and removes every tween on the object (not its children).
	public static void Stop(GameObject target)
	{
		if (target == null)
		{
			return;
		}
		foreach (iTween item in target.GetComponents<iTween>())
		{
			item.Dispose();
		}
	}

	// Number of tweens on the object (running or waiting out their delay).
	public static int Count(GameObject target)
	{
		if (target == null)
		{
			return 0;
		}
		int n = 0;
		foreach (iTween item in target.GetComponents<iTween>())
		{
			if (!item.disposed)
			{
				n++;
			}
		}
		return n;
	}

	#endregion

	#region Launch and arguments

	private static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		Hashtable clean = CleanArgs(args);
		iTween tween = target.AddComponent<iTween>();
		tween.Setup(type, method, clean);
	}

	// Lower-cases the keys (iTween's keys are case-insensitive) and turns int/double values into float.
	private static Hashtable CleanArgs(Hashtable args)
	{
		Hashtable clean = new Hashtable();
		if (args == null)
		{
			return clean;
		}
		foreach (DictionaryEntry item in args)
		{
			object key = item.Key is string ? ((string)item.Key).ToLowerInvariant() : item.Key;
			object value = item.Value;
			if (value is int || value is double || value is long || value is short || value is decimal)
			{
				value = Convert.ToSingle(value);
			}
			clean[key] = value;
		}
		return clean;
	}

	private void Setup(string type, string method, Hashtable args)
	{
		this.type = type;
		this.method = method;
		this.args = args;
		this.launchFrame = Time.frameCount;

		this.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : DefaultTime;
		this.delayLeft = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		this.isLocal = args.Contains("islocal") && Convert.ToBoolean(args["islocal"]);
		this.easeType = DefaultEase;
		if (args.Contains("easetype"))
		{
			object e = args["easetype"];
			if (e is EaseType)
			{
				this.easeType = (EaseType)e;
			}
			else if (e is string)
			{
				this.easeType = (EaseType)Enum.Parse(typeof(EaseType), (string)e, true);
			}
		}
	}

	private void Dispose()
	{
		if (this.disposed)
		{
			return;
		}
		this.disposed = true;
		Destroy(this);
	}

	#endregion

	#region Frame loop

	// Without a delay the tween starts (takes its start values, replaces a conflicting one) before any Update of
	// the frame, as iTween does in Start.
	void Start()
	{
		if (!this.disposed && this.args != null && !this.started && this.delayLeft <= 0f)
		{
			this.TweenStart();
		}
	}

	void Update()
	{
		if (this.disposed || this.args == null)
		{
			return;
		}
		if (Time.frameCount == this.launchFrame)
		{
			return;
		}

		float dt = Time.deltaTime;

		if (!this.started)
		{
			if (this.delayLeft > 0f)
			{
				this.delayLeft -= dt;
				if (this.delayLeft > 0f)
				{
					return;
				}
				dt = -this.delayLeft;
				this.delayLeft = 0f;
			}
			this.TweenStart();
			if (this.disposed)
			{
				return;
			}
		}

		this.elapsed += dt;
		if (this.time <= 0f || this.elapsed >= this.time)
		{
			this.TweenComplete();
			return;
		}

		this.Apply(this.Ease(this.elapsed / this.time), false);
		this.CallBack("onupdate");
	}

	private void TweenStart()
	{
		this.started = true;
		this.ConflictCheck();
		if (this.disposed)
		{
			return;
		}
		this.GenerateTargets();
	}

	// A starting tween replaces a running one of the same kind on the object; if that one has identical
	// arguments, the new one is dropped instead (iTween's rule). Value tweens never conflict.
	private void ConflictCheck()
	{
		if (this.type == "value")
		{
			return;
		}
		foreach (iTween item in this.gameObject.GetComponents<iTween>())
		{
			if (item == this || item.disposed || !item.started || item.type != this.type || item.method != this.method)
			{
				continue;
			}
			if (SameArgs(item.args, this.args))
			{
				this.Dispose();
				return;
			}
			item.Dispose();
		}
	}

	private static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count)
		{
			return false;
		}
		foreach (DictionaryEntry entry in b)
		{
			if (!a.Contains(entry.Key))
			{
				return false;
			}
			object x = a[entry.Key];
			object y = entry.Value;
			if (x == null ? y != null : !x.Equals(y))
			{
				return false;
			}
		}
		return true;
	}

	private void TweenComplete()
	{
		this.Apply(1f, true);
		if (this.type == "value")
		{
			this.CallBack("onupdate");
		}
		this.Dispose();
		this.CallBack("oncomplete");
	}

	// Sends the callback named by args[kind] to args[kind + "target"] (default: the tweened object), with args[kind + "params"].
	private void CallBack(string kind)
	{
		if (!this.args.Contains(kind))
		{
			return;
		}
		string name = this.args[kind] as string;
		if (name == null)
		{
			Debug.LogError("iTween Error: Callback method references must be passed as a String!");
			return;
		}
		if (name.Length == 0)
		{
			return;
		}
		GameObject target = this.gameObject;
		if (this.args.Contains(kind + "target"))
		{
			target = this.args[kind + "target"] as GameObject;
		}
		if (target == null)
		{
			return;
		}
		object param = this.args[kind + "params"];
		if (kind == "onupdate" && this.type == "value")
		{
			param = this.currentValue;
		}
		target.SendMessage(name, param, SendMessageOptions.DontRequireReceiver);
	}

	#endregion

	#region Targets and application

	private object currentValue;

	private void GenerateTargets()
	{
		Transform t = this.transform;
		switch (this.type)
		{
			case "move":
				if (this.method == "to")
				{
					this.fromV3 = this.isLocal ? t.localPosition : t.position;
					if (this.args.Contains("path"))
					{
						this.pathPoints = this.BuildPath(this.fromV3);
						this.toV3 = this.pathPoints[this.pathPoints.Length - 2];
					}
					else
					{
						this.toV3 = this.ReadVector("position", this.fromV3, true);
					}
				}
				else
				{
					this.fromV3 = Vector3.zero;
					this.toV3 = this.ReadVector("amount", Vector3.zero, false);
					this.appliedV3 = Vector3.zero;
				}
				break;
			case "scale":
				this.fromV3 = t.localScale;
				if (this.args["scale"] is Transform)
				{
					this.toV3 = ((Transform)this.args["scale"]).localScale;
				}
				else
				{
					this.toV3 = this.ReadVector("scale", this.fromV3, false);
				}
				break;
			case "rotate":
				if (this.method == "to")
				{
					this.fromV3 = t.eulerAngles;
					Vector3 to;
					if (this.args["rotation"] is Transform)
					{
						to = ((Transform)this.args["rotation"]).eulerAngles;
					}
					else
					{
						to = this.ReadVector("rotation", this.fromV3, false);
					}
					// the shortest way round, as iTween does
					this.toV3 = new Vector3(Clerp(this.fromV3.x, to.x, 1f), Clerp(this.fromV3.y, to.y, 1f), Clerp(this.fromV3.z, to.z, 1f));
				}
				else
				{
					// RotateBy amounts are whole turns
					Vector3 amount = this.ReadVector("amount", Vector3.zero, false);
					this.fromV3 = Vector3.zero;
					this.toV3 = new Vector3(amount.x * 360f, amount.y * 360f, amount.z * 360f);
					this.appliedV3 = Vector3.zero;
				}
				break;
			case "shake":
				this.fromV3 = this.isLocal ? t.localPosition : t.position;
				this.toV3 = this.ReadVector("amount", Vector3.zero, false);
				break;
			case "value":
				this.valueFrom = this.args["from"];
				this.valueTo = this.args["to"];
				if (this.valueFrom == null || this.valueTo == null || this.valueFrom.GetType() != this.valueTo.GetType())
				{
					Debug.LogError("iTween Error: ValueTo() needs \"from\" and \"to\" values of the same type");
					this.Dispose();
				}
				break;
		}
	}

	private Vector3 ReadVector(string key, Vector3 fallback, bool worldFromTransform)
	{
		object v = this.args[key];
		if (v is Vector3)
		{
			return (Vector3)v;
		}
		if (v is Vector2)
		{
			Vector2 v2 = (Vector2)v;
			return new Vector3(v2.x, v2.y, fallback.z);
		}
		if (v is Transform)
		{
			Transform tr = (Transform)v;
			return worldFromTransform ? tr.position : tr.localPosition;
		}
		if (v is GameObject)
		{
			return ((GameObject)v).transform.position;
		}
		return fallback;
	}

	// The path key holds Vector3s or Transforms; like iTween, the object first travels from where it is to the first
	// point (if it is not there), then along a Catmull-Rom spline through the points.
	private Vector3[] BuildPath(Vector3 current)
	{
		object raw = this.args["path"];
		ArrayList points = new ArrayList();
		if (raw is IEnumerable)
		{
			foreach (object o in (IEnumerable)raw)
			{
				if (o is Vector3)
				{
					points.Add((Vector3)o);
				}
				else if (o is Transform)
				{
					points.Add(this.isLocal ? ((Transform)o).localPosition : ((Transform)o).position);
				}
			}
		}
		if (points.Count == 0)
		{
			points.Add(current);
		}

		bool plotStart = !SameVector(current, (Vector3)points[0]);
		int count = points.Count + (plotStart ? 1 : 0);
		Vector3[] pts = new Vector3[count + 2];
		int k = 1;
		if (plotStart)
		{
			pts[k++] = current;
		}
		foreach (Vector3 p in points)
		{
			pts[k++] = p;
		}
		if (count == 1)
		{
			pts[0] = pts[1];
			pts[2] = pts[1];
			return pts;
		}
		// control points beyond both ends
		pts[0] = Add(pts[1], Sub(pts[1], pts[2]));
		pts[pts.Length - 1] = Add(pts[pts.Length - 2], Sub(pts[pts.Length - 2], pts[pts.Length - 3]));
		// a closed loop gets continuous end tangents
		if (SameVector(pts[1], pts[pts.Length - 2]))
		{
			pts[0] = pts[pts.Length - 3];
			pts[pts.Length - 1] = pts[2];
		}
		return pts;
	}

	private static Vector3 PathPoint(Vector3[] pts, float t)
	{
		int numSections = pts.Length - 3;
		if (numSections < 1)
		{
			return pts[1];
		}
		int currPt = Math.Min((int)Math.Floor(t * numSections), numSections - 1);
		if (currPt < 0)
		{
			currPt = 0;
		}
		float u = t * numSections - currPt;
		Vector3 a = pts[currPt];
		Vector3 b = pts[currPt + 1];
		Vector3 c = pts[currPt + 2];
		Vector3 d = pts[currPt + 3];
		return new Vector3(CatmullRom(a.x, b.x, c.x, d.x, u), CatmullRom(a.y, b.y, c.y, d.y, u), CatmullRom(a.z, b.z, c.z, d.z, u));
	}

	private static float CatmullRom(float a, float b, float c, float d, float u)
	{
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	// Applies the tween at eased fraction f; at the end it sets the exact target.
	private void Apply(float f, bool end)
	{
		Transform t = this.transform;
		switch (this.type)
		{
			case "move":
				if (this.method == "to")
				{
					Vector3 p;
					if (this.pathPoints != null)
					{
						p = end ? this.toV3 : PathPoint(this.pathPoints, f);
					}
					else
					{
						p = end ? this.toV3 : LerpUnclamped(this.fromV3, this.toV3, f);
					}
					if (this.isLocal)
					{
						t.localPosition = p;
					}
					else
					{
						t.position = p;
					}
				}
				else
				{
					// relative, in the object's own axes like iTween (Translate, Space.Self): adds this frame's share,
					// so other moves on the object add up
					Vector3 cur = end ? this.toV3 : Scale(this.toV3, f);
					Vector3 delta = Sub(cur, this.appliedV3);
					this.appliedV3 = cur;
					t.Translate(delta, Space.Self);
				}
				break;
			case "scale":
				t.localScale = end ? this.toV3 : LerpUnclamped(this.fromV3, this.toV3, f);
				break;
			case "rotate":
				if (this.method == "to")
				{
					t.eulerAngles = end ? this.toV3 : LerpUnclamped(this.fromV3, this.toV3, f);
				}
				else
				{
					// relative, in the object's own axes like iTween (Rotate, Space.Self)
					Vector3 cur = end ? this.toV3 : Scale(this.toV3, f);
					Vector3 delta = Sub(cur, this.appliedV3);
					this.appliedV3 = cur;
					t.Rotate(delta, Space.Self);
				}
				break;
			case "shake":
				{
					// shakes around the start position, dying down; the end puts it back
					Vector3 p = this.fromV3;
					if (!end)
					{
						float dim = 1f - this.elapsed / this.time;
						float ax = this.toV3.x * dim;
						float ay = this.toV3.y * dim;
						float az = this.toV3.z * dim;
						p = new Vector3(p.x + UnityEngine.Random.Range(-ax, ax), p.y + UnityEngine.Random.Range(-ay, ay), p.z + UnityEngine.Random.Range(-az, az));
					}
					if (this.isLocal)
					{
						t.localPosition = p;
					}
					else
					{
						t.position = p;
					}
				}
				break;
			case "value":
				this.currentValue = end ? this.valueTo : LerpValue(this.valueFrom, this.valueTo, f);
				break;
		}
	}

	private static object LerpValue(object from, object to, float f)
	{
		if (from is float)
		{
			return LerpF((float)from, (float)to, f);
		}
		if (from is Vector2)
		{
			Vector2 a = (Vector2)from;
			Vector2 b = (Vector2)to;
			return new Vector2(LerpF(a.x, b.x, f), LerpF(a.y, b.y, f));
		}
		if (from is Vector3)
		{
			return LerpUnclamped((Vector3)from, (Vector3)to, f);
		}
		if (from is Color)
		{
			Color a = (Color)from;
			Color b = (Color)to;
			return new Color(LerpF(a.r, b.r, f), LerpF(a.g, b.g, f), LerpF(a.b, b.b, f), LerpF(a.a, b.a, f));
		}
		return f >= 1f ? to : from;
	}

	#endregion

	#region Easing (iTween's formulas, as a fraction of the way from start to end)

	private float Ease(float v)
	{
		switch (this.easeType)
		{
			case EaseType.linear:
				return v;
			case EaseType.easeInQuad:
				return v * v;
			case EaseType.easeInQuart:
				return v * v * v * v;
			case EaseType.easeOutQuart:
				{
					float w = v - 1f;
					return -(w * w * w * w - 1f);
				}
			case EaseType.easeOutSine:
				return (float)Math.Sin(v * (Math.PI * 0.5));
			case EaseType.easeOutExpo:
				return (float)(-Math.Pow(2, -10 * v) + 1);
			case EaseType.easeOutCirc:
				{
					float w = v - 1f;
					return (float)Math.Sqrt(1f - w * w);
				}
			case EaseType.easeOutBounce:
				if (v < (1f / 2.75f))
				{
					return 7.5625f * v * v;
				}
				else if (v < (2f / 2.75f))
				{
					v -= (1.5f / 2.75f);
					return 7.5625f * v * v + 0.75f;
				}
				else if (v < (2.5f / 2.75f))
				{
					v -= (2.25f / 2.75f);
					return 7.5625f * v * v + 0.9375f;
				}
				else
				{
					v -= (2.625f / 2.75f);
					return 7.5625f * v * v + 0.984375f;
				}
			case EaseType.easeOutElastic:
				{
					if (v == 0f)
					{
						return 0f;
					}
					if (v == 1f)
					{
						return 1f;
					}
					float p = 0.3f;
					float s = p * 0.25f;
					return (float)(Math.Pow(2, -10 * v) * Math.Sin((v - s) * (2 * Math.PI) / p) + 1);
				}
		}
		return v;
	}

	// iTween's shortest-way angle interpolation
	private static float Clerp(float start, float end, float value)
	{
		float min = 0f;
		float max = 360f;
		float half = Math.Abs((max - min) * 0.5f);
		if ((end - start) < -half)
		{
			return start + ((max - start) + end) * value;
		}
		if ((end - start) > half)
		{
			return start - ((max - end) + start) * value;
		}
		return start + (end - start) * value;
	}

	#endregion

	#region Vector helpers

	private static float LerpF(float a, float b, float f)
	{
		return a + (b - a) * f;
	}

	private static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float f)
	{
		return new Vector3(LerpF(a.x, b.x, f), LerpF(a.y, b.y, f), LerpF(a.z, b.z, f));
	}

	private static Vector3 Add(Vector3 a, Vector3 b)
	{
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	private static Vector3 Sub(Vector3 a, Vector3 b)
	{
		return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	private static Vector3 Scale(Vector3 a, float f)
	{
		return new Vector3(a.x * f, a.y * f, a.z * f);
	}

	private static bool SameVector(Vector3 a, Vector3 b)
	{
		return a.x == b.x && a.y == b.y && a.z == b.z;
	}

	#endregion
}
