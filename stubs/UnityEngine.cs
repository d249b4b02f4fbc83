// Stand-in for the Unity engine: a plain scene of objects, the frame loop that sends Unity's messages,
// box colliders with raycasts, and the few engine services the scripts of src/ call. Not Unity itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
	public string name = "";

	/// <summary>
	/// Makes an empty object named with "(Clone)" at the given place and copies none of the
	/// original's components, unlike Unity, which clones them.
	/// </summary>
	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
		new GameObject(original.name + "(Clone)") { transform = { position = position, rotation = rotation } };

	/// <summary>
	/// Takes the object out of the scene at once and ignores a component, unlike Unity, which
	/// destroys either kind after the frame's updates.
	/// </summary>
	public static void Destroy(Object obj) => GameObject.scene.Remove(obj as GameObject);
}

public class GameObject : Object
{
	internal static readonly List<GameObject> scene = new();
	internal readonly List<Component> components = new();
	public string tag = "Untagged";
	public readonly Transform transform;
	public bool activeSelf { get; private set; } = true;

	public GameObject(string name = "")
	{
		this.name = name;
		transform = AddComponent<Transform>();
		scene.Add(this);
	}

	public void SetActive(bool value) => activeSelf = value;
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

	public Component AddComponent(Type type)
	{
		foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
		var component = (Component)Activator.CreateInstance(type);
		component.gameObject = this;
		components.Add(component);
		return component;
	}

	public static GameObject Find(string name) => scene.FirstOrDefault(o => o.activeSelf && o.name == name);
	public static GameObject FindWithTag(string tag) => scene.FirstOrDefault(o => o.activeSelf && o.tag == tag);
	internal static List<T> Live<T>() => scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
	internal bool started;
}

public class Transform : Component
{
	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;
	public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
}

// The host's side: runs one frame of the scene as the Unity player does.
public static class EngineLoop
{
	static HashSet<(Collider, Collider)> touching = new();

	public static void Clear()
	{
		GameObject.scene.Clear();
		touching.Clear();
	}

	public static void RunFrame()
	{
		var scripts = GameObject.Live<MonoBehaviour>();
		foreach (var script in scripts.Where(s => !s.started))
		{
			script.started = true;
			Send(script, "Start");
		}
		scripts.ForEach(script => Send(script, "Update"));

		var colliders = GameObject.Live<Collider>();
		HashSet<(Collider, Collider)> now = new();
		// Trigger messages need no Rigidbody here, unlike Unity, and OnTriggerExit is never sent.
		foreach (var a in colliders)
			foreach (var b in colliders.Where(b => b.gameObject != a.gameObject && (a.isTrigger || b.isTrigger) && a.Overlaps(b)))
			{
				now.Add((a, b));
				foreach (var script in a.gameObject.components.OfType<MonoBehaviour>().ToList())
					Send(script, touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter", b);
			}
		touching = now;
	}

	// Unity's messages reach private methods and those a base class declares.
	static void Send(MonoBehaviour script, string message, params object[] args)
	{
		if (!script.gameObject.activeSelf || !GameObject.scene.Contains(script.gameObject)) return;
		for (var type = script.GetType(); type != null; type = type.BaseType)
			if (type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is MethodInfo method)
			{
				method.Invoke(script, args);
				return;
			}
	}
}

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
	internal N.Vector3 n => new N.Vector3(x, y, z);

	public static Vector3 zero => new Vector3(0f, 0f, 0f);
	public static Vector3 up => new Vector3(0f, 1f, 0f);
	public static Vector3 forward => new Vector3(0f, 0f, 1f);
	public Vector3 normalized => n.Length() < 1e-5f ? zero : new Vector3(N.Vector3.Normalize(n));

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.n + b.n);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.n - b.n);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.n);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.n * d);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(N.Vector3.Lerp(a.n, b.n, Math.Clamp(t, 0f, 1f)));
	public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
	N.Quaternion q;
	Quaternion(N.Quaternion q) { this.q = q; }

	public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
	public static Vector3 operator *(Quaternion r, Vector3 v) => new Vector3(N.Vector3.Transform(v.n, r.q));
	public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.q, b.q, t));

	// Unity turns about z, then x, then y: the order of System.Numerics' yaw, pitch and roll.
	public static Quaternion Euler(Vector3 e) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(
		e.y * MathF.PI / 180f, e.x * MathF.PI / 180f, e.z * MathF.PI / 180f));

	public static Quaternion LookRotation(Vector3 forward) => new Quaternion(N.Quaternion.CreateFromRotationMatrix(
		N.Matrix4x4.CreateWorld(N.Vector3.Zero, -forward.n, N.Vector3.UnitY)));

	public static Quaternion FromToRotation(Vector3 from, Vector3 to)
	{
		N.Vector3 a = N.Vector3.Normalize(from.n), b = N.Vector3.Normalize(to.n);
		float dot = N.Vector3.Dot(a, b);
		if (dot < -0.99999f) // opposite: half a turn about an axis square to both
			return new Quaternion(new N.Quaternion(N.Vector3.Normalize(N.Vector3.Cross(a, MathF.Abs(a.X) < 0.9f ? N.Vector3.UnitX : N.Vector3.UnitY)), 0f));
		return new Quaternion(N.Quaternion.Normalize(new N.Quaternion(N.Vector3.Cross(a, b), 1f + dot)));
	}
}

public struct Ray
{
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
}

public struct RaycastHit
{
	public Collider collider;
	public Vector3 point, normal;
}

public struct Bounds
{
	public Vector3 center;
}

/// <summary>
/// Every collider is a box aligned to the world axes whatever the object's rotation, unlike Unity's
/// colliders, which turn with the transform.
/// </summary>
public class Collider : Component
{
	public Vector3 size = new Vector3(1f, 1f, 1f);
	public bool isTrigger;
	public Bounds bounds => new Bounds { center = transform.position };

	internal bool Overlaps(Collider other)
	{
		var apart = N.Vector3.Abs(transform.position.n - other.transform.position.n) - (size.n + other.size.n) * 0.5f;
		return apart.X < 0f && apart.Y < 0f && apart.Z < 0f;
	}
}

public class CharacterController : Collider
{
	public bool isGrounded { get; private set; }

	/// <summary>
	/// Move only settles onto a solid box below and passes through anything else, unlike Unity's,
	/// which stops at colliders in the way.
	/// </summary>
	public void Move(Vector3 motion)
	{
		isGrounded = Physics.Raycast(transform.position, -Vector3.up, out RaycastHit ground, size.y / 2f + Math.Max(0f, -motion.y) + 0.01f);
		transform.position += motion;
		if (isGrounded) transform.position += new Vector3(0f, ground.point.y + size.y / 2f - transform.position.y, 0f);
	}
}

public static class Physics
{
	public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray.origin, ray.direction, out hit, maxDistance);

	// The nearest solid box along the ray; as in Unity, one that holds the origin is not hit.
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
	{
		hit = default;
		N.Vector3 o = origin.n, d = direction.normalized.n;
		// Triggers are skipped here, while Unity's raycasts hit them under default settings.
		foreach (var c in GameObject.Live<Collider>().Where(c => !c.isTrigger))
		{
			N.Vector3 t1 = (c.transform.position.n - c.size.n * 0.5f - o) / d, t2 = (c.transform.position.n + c.size.n * 0.5f - o) / d;
			N.Vector3 enter = N.Vector3.Min(t1, t2), leave = N.Vector3.Max(t1, t2);
			float near = Math.Max(enter.X, Math.Max(enter.Y, enter.Z)), far = Math.Min(leave.X, Math.Min(leave.Y, leave.Z));
			if (near > far || near < 0f || near > maxDistance) continue;
			maxDistance = near;
			var normal = new N.Vector3(enter.X == near ? -Math.Sign(d.X) : 0, enter.Y == near ? -Math.Sign(d.Y) : 0, enter.Z == near ? -Math.Sign(d.Z) : 0);
			hit = new RaycastHit { collider = c, point = new Vector3(o + d * near), normal = new Vector3(normal) };
		}
		return hit.collider != null;
	}
}

public class Animation : Component
{
	public string current; // the clip last asked for
	public void Play(string animation) => current = animation;
	public void CrossFade(string animation, float fadeLength) => current = animation;
}

public class AudioClip : Object { }

public class SerializeField : Attribute { }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute
{
	public readonly Type type;
	public RequireComponent(Type type) { this.type = type; }
}

public static class Time
{
	/// <summary>
	/// A fixed step for every frame, unlike Unity, which measures each frame's time.
	/// </summary>
	public static float deltaTime = 0.02f;
}

public static class Random
{
	static readonly System.Random random = new();
	public static int Range(int min, int max) => random.Next(min, max);
	public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class PlayerPrefs
{
	/// <summary>
	/// Values live only in memory, unlike Unity, which saves them for the next run.
	/// </summary>
	static readonly Dictionary<string, int> ints = new();
	public static int GetInt(string key) => ints.GetValueOrDefault(key);
	public static void SetInt(string key, int value) => ints[key] = value;
	public static void DeleteAll() => ints.Clear();
}

public enum KeyCode { Escape = 27 }

public static class Application
{
	public static bool quitRequested;
	public static void Quit() => quitRequested = true;
}

public static class Resources
{
	// The asset when a file of that name lies in the Resources folder beside the program.
	public static T Load<T>(string path) where T : Object
	{
		string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		if (!Directory.Exists(folder) || !Directory.EnumerateFiles(folder, path + ".*").Any()) return null;
		var asset = new GameObject(path);
		GameObject.scene.Remove(asset);
		// Only a GameObject can come back, so asking for an AudioClip gives null even when the
		// file exists, unlike Unity, which loads the clip.
		return asset as T;
	}
}
