// Stand-in for the Unity engine: a plain scene of GameObjects and components, the members the
// scripts call, and Engine.Step, with which the host runs one frame. No rendering, audio or
// physics engine: sounds and animations only keep their state, and the one physics surface is a
// flat ground at y = 0.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine.UI
{
}

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only a null reference gives false here; Unity's Object also tests false once the object
		/// has been destroyed.
		/// </summary>
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T GetComponentInChildren<T>()
		{
			var own = GetComponent<T>();
			if (own != null)
				return own;
			return transform.children.Where(c => c.gameObject.activeSelf)
				.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>
		/// A tag that no active object carries gives null here, whatever the tag is; Unity throws
		/// for a tag that is not defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) =>
			Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when a tag that is not
		/// defined is set.
		/// </summary>
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<(double due, string method)> invokes = new List<(double, string)>();
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => invokes.Add((Engine.clock + time, methodName));
	}

	/// <summary>
	/// The host's side of the engine: the scene's objects and the frame step.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static double clock;

		/// <summary>Empties the scene and the stored values, and resets time and input.</summary>
		public static void Clear()
		{
			objects.Clear();
			PlayerPrefs.DeleteAll();
			clock = 0;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Input.touches = new Touch[0];
			Application.isPlaying = true;
		}

		/// <summary>
		/// Runs one frame of the given length: Awake, Start, FixedUpdate, Update, due Invokes and
		/// LateUpdate, each for every enabled behaviour of an active object. At edit time only
		/// [ExecuteInEditMode] scripts get Awake and Update.
		/// </summary>
		public static void Step(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			clock += Time.deltaTime;
			var all = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			bool play = Application.isPlaying;
			bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy
				&& (play || b.GetType().IsDefined(typeof(ExecuteInEditMode), true));
			// Awake waits here until the behaviour is enabled, while Unity calls Awake for a
			// disabled script on an active object.
			foreach (var b in all.Where(b => !b.awoken))
				if (Runs(b)) { b.awoken = true; Send(b, "Awake"); }
			if (play)
			{
				foreach (var b in all.Where(b => !b.started))
					if (Runs(b)) { b.started = true; Send(b, "Start"); }
				// FixedUpdate runs exactly once per frame here, with the frame's own deltaTime,
				// unlike Unity, which runs it on a fixed step zero or more times a frame.
				foreach (var b in all.Where(b => b.started))
					if (Runs(b)) Send(b, "FixedUpdate");
			}
			foreach (var b in all.Where(b => b.started || (!play && b.awoken)))
				if (Runs(b)) Send(b, "Update");
			if (!play)
				return;
			foreach (var b in all.Where(b => b.started))
			{
				foreach (var call in b.invokes.Where(i => i.due <= clock).OrderBy(i => i.due).ToList())
				{
					if (!Runs(b))
						break;
					b.invokes.Remove(call);
					Send(b, call.method);
				}
			}
			foreach (var b in all.Where(b => b.started))
				if (Runs(b)) Send(b, "LateUpdate");
		}

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Finds the message on the class or a base class, private ones included, once per class.
		static void Send(MonoBehaviour b, string message)
		{
			if (!messages.TryGetValue((b.GetType(), message), out var m))
			{
				for (var t = b.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[(b.GetType(), message)] = m;
			}
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				var p = position;
				var r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;

		/// <summary>Moves along the local axes.</summary>
		public void Translate(Vector3 translation) => position += rotation * translation;

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	/// <summary>A rotation; Euler angles apply about z, then x, then y, in degrees.</summary>
	public struct Quaternion
	{
		const float Deg = MathF.PI / 180f;
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		N.Quaternion Value => new N.Quaternion(x, y, z, w);
		static Quaternion From(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion Euler(float x, float y, float z) => From(N.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg));
		public static Quaternion AngleAxis(float angle, Vector3 axis) => From(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * Deg));
		public static Quaternion Inverse(Quaternion q) => From(N.Quaternion.Inverse(q.Value));

		/// <summary>Faces forward with world up kept up.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			var f = N.Vector3.Normalize(forward);
			var r = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f));
			var u = N.Vector3.Cross(f, r);
			return From(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		/// <summary>Degrees from 0 to 360, read back from where forward, right and up point.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward, r = this * new Vector3(1, 0, 0), u = this * Vector3.up;
				static float Wrap(float radians) => ((radians / Deg) % 360f + 360f) % 360f;
				return new Vector3(Wrap(MathF.Asin(Math.Clamp(-f.y, -1f, 1f))), Wrap(MathF.Atan2(f.x, f.z)), Wrap(MathF.Atan2(r.y, u.y)));
			}
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.Value * b.Value);
		public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q.Value);
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Round(float f) => MathF.Round(f);
		public static float Sign(float f) => f >= 0f ? 1f : -1f;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

		/// <summary>Lerps the short way round.</summary>
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = ((b - a) % 360f + 360f) % 360f;
			if (delta > 180f)
				delta -= 360f;
			return a + delta * Math.Clamp(t, 0f, 1f);
		}
	}

	public static class Time
	{
		/// <summary>The frame's step times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Application
	{
		/// <summary>False makes a step an edit-time refresh.</summary>
		public static bool isPlaying = true;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and hold only ints here; Unity's PlayerPrefs are saved
		/// between runs and also take floats and strings.
		/// </summary>
		static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
		public static IReadOnlyDictionary<string, int> All => values;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int RandomRange(int min, int max) => random.Next(min, max);
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		/// <summary>The host sets the touches of a frame.</summary>
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public string state { get; private set; }

		public void Play(string stateName) => state = stateName;
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop, with or without a clip; in Unity a clip that does not
		/// loop stops playing when it ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>Casts against the flat ground at y = 0.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			var d = direction / direction.magnitude;
			float distance = origin.y / -d.y;
			if (d.y >= 0f || origin.y < 0f || distance > maxDistance)
				return false;
			hitInfo.point = origin + d * distance;
			return true;
		}
	}

	public struct WheelHit
	{
		public float sidewaysSlip;
	}

	public class WheelCollider : Component
	{
		public Vector3 center;
		public float suspensionDistance = 0.3f;
		public float radius = 0.5f;
		/// <summary>What the tyre physics would compute; the host sets it.</summary>
		public WheelHit groundHit;

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = groundHit;
			return Physics.Raycast(transform.TransformPoint(center), -transform.up, out _, suspensionDistance + radius);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}
}
