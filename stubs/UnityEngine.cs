// Stand-in for the Unity engine (UnityEngine), which is not rebuilt here: a plain scene of objects
// and components, messages, a little vector math and plain physics, with only the members that the
// scripts in src/, the start and the tests call. Frames.cs runs the frames and keeps the GUI as text.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public string name;
		internal bool destroyed;

		// True while the object exists and has not been destroyed.
		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		public static void Destroy(Object o)
		{
			o.destroyed = true;
			if (o is GameObject go) foreach (var c in go.components) c.destroyed = true;
		}

		// A clone of a GameObject named "NAME(Clone)", with the same tag and a copy of each component.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				if (copy is MonoBehaviour b) b.awoken = b.started = false;
				clone.components.Add(copy);
			}
			if (Frames.playing) foreach (var b in clone.components.OfType<MonoBehaviour>()) Frames.Wake(b);
			return clone;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Frames.Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			var typed = System.Array.CreateInstance(type, found.Length);
			System.Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Frames.scene.Add(this);
		}

		public static GameObject Find(string name)
		{
			return Frames.Live().FirstOrDefault(g => g.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Frames.Live().FirstOrDefault(g => g.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Frames.Live().Where(g => g.tag == tag).ToArray();
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		// During play a behaviour added to an object in the scene wakes at once.
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (Frames.playing && Frames.scene.Contains(this) && c is MonoBehaviour b) Frames.Wake(b);
			return c;
		}

		public Component AddComponent(string type)
		{
			return AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(type)).First(t => t != null));
		}

		public void SendMessage(string method, object value = null)
		{
			Send(method, value, true);
		}

		// There are no child objects here, so a broadcast reaches this object's behaviours alone.
		public void BroadcastMessage(string method, SendMessageOptions options)
		{
			Send(method, null, options == SendMessageOptions.RequireReceiver);
		}

		internal void Send(string method, object value, bool requireReceiver)
		{
			var taken = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) taken |= Frames.Call(b, method, value);
			if (!taken && requireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Rigidbody rigidbody
		{
			get { return (Rigidbody)gameObject.GetComponent(typeof(Rigidbody)); }
		}

		public void SendMessage(string method)
		{
			gameObject.SendMessage(method);
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			return (ScriptableObject)Activator.CreateInstance(type);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public void LookAt(Transform target)
		{
			var direction = target.position - position;
			if (direction.magnitude > 0) rotation = Quaternion.LookRotation(direction);
		}

		// Moves along the object's own axes.
		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	// A sphere: two colliders meet when their centres come closer than their radii added.
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class ParticleEmitter : Component
	{
		public int particleCount;

		public void Emit()
		{
			particleCount++;
		}
	}

	// Nothing is drawn here; the last cube and colour are kept.
	public static class Gizmos
	{
		public static Color color;
		public static Vector3 cubeCenter, cubeSize;

		public static void DrawCube(Vector3 center, Vector3 size)
		{
			cubeCenter = center;
			cubeSize = size;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public static Vector2 zero
		{
			get { return new Vector2(); }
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

		public static Vector3 forward
		{
			get { return new Vector3(0, 0, 1); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(float d, Vector3 a)
		{
			return new Vector3(d * a.x, d * a.y, d * a.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return d * a;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(0, 0, 0, 1); }
		}

		// Turns forward (0, 0, 1) to the given direction: a pitch about x, then a yaw about y.
		public static Quaternion LookRotation(Vector3 forward)
		{
			var yaw = Math.Atan2(forward.x, forward.z) / 2;
			var pitch = Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
			float sy = (float)Math.Sin(yaw), cy = (float)Math.Cos(yaw), sp = (float)Math.Sin(pitch), cp = (float)Math.Cos(pitch);
			return new Quaternion(cy * sp, sy * cp, -sy * sp, cy * cp);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var axis = new Vector3(q.x, q.y, q.z);
			var t = 2 * Vector3.Cross(axis, v);
			return v + q.w * t + Vector3.Cross(axis, t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 0.02f;
	}

	public static class Mathf
	{
		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}

		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}
}
