// Stand-in for the Unity 4 engine: what the scripts and the player call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static readonly Vector3 zero, one = new Vector3(1, 1, 1);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt(Dot(a + -b, a + -b));
	public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime) {
		float w = 4 / smoothTime;
		velocity = velocity + ((target + -current) * (w * w) + velocity * (-2 * w)) * Time.deltaTime;
		return current + velocity * Time.deltaTime;
	}
	public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
}

public class Object {
	public string name;
	/// <summary>
	/// The clone gets shallow copies of the components and starts at the origin with no parent or
	/// children. Unity also copies the transform and the child objects.
	/// </summary>
	public static Object Instantiate(Object original) {
		GameObject o = (GameObject)original, g = new GameObject(o.name);
		foreach (Component c in o.components) g.Add((Component)c.MemberwiseClone());
		return g;
	}
}

public class GameObject : Object {
	internal List<Component> components = new();
	public Transform transform;
	public bool active = true;
	public GameObject(string name) {
		this.name = name;
		transform = new Transform { gameObject = this };
		Application.objects.Add(this);
	}
	public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
	internal Component Add(Component c) {
		c.gameObject = this;
		components.Add(c);
		return c;
	}
	public Rigidbody rigidbody => transform.GetComponent<Rigidbody>();
	public AudioSource audio => transform.GetComponent<AudioSource>();
}

public class Component : Object {
	public GameObject gameObject;
	public T GetComponent<T>() where T : Component => gameObject.components.OfType<T>().FirstOrDefault();
}

public class MonoBehaviour : Component { }
public class Collider : Component { }
public class Light : Component { public float range; }
public class AudioClip : Object { }

public class AudioSource : Component {
	public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name);
}

public class Rigidbody : Component {
	public Vector3 velocity, angularVelocity;
	public void AddTorque(Vector3 torque) => angularVelocity = angularVelocity + torque * Time.deltaTime;
}

// turns about the vertical only
public class Transform : Component {
	public Transform parent;
	public Vector3 localScale = new Vector3(1, 1, 1);
	Vector3 offset;
	float yaw;
	public Vector3 position {
		get {
			if (parent == null) return offset;
			Vector3 s = parent.localScale;
			return parent.position + parent.TransformDirection(offset.x * s.x, offset.y * s.y, offset.z * s.z);
		}
		set => offset = value;
	}
	public Vector3 forward => TransformDirection(0, 0, 1);
	/// <summary>
	/// This is always world up, unlike Unity, where it turns with the object.
	/// </summary>
	public Vector3 up => new Vector3(0, 1, 0);
	/// <summary>
	/// Only the y angle is kept. Unity also rotates about x and z.
	/// </summary>
	public void Rotate(float x, float y, float z) => yaw += y;
	public Transform Find(string name) => Application.objects.FirstOrDefault(g => g.transform.parent == this && g.name == name)?.transform;
	public void LookAt(Transform target) {
		Vector3 d = target.position + -position;
		yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
	}
	public Vector3 TransformDirection(float x, float y, float z) {
		double r = yaw * Math.PI / 180;
		float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
		return new Vector3(x * c + z * s, y, z * c - x * s);
	}
}

public struct RaycastHit { public Transform transform; }

public static class Physics {
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity) {
		hit = default;
		foreach (GameObject g in Application.objects) {
			Vector3 c = g.transform.position, s = g.transform.localScale;
			float t = Vector3.Dot(c + -origin, direction);
			Vector3 p = origin + direction * t + -c;
			// An object counts as hit when the ray's point nearest its centre lies inside its
			// scaled box. This is rougher than Unity's collider tests.
			if (g.transform.GetComponent<Collider>() != null && t > 0 && t <= maxDistance
				&& Math.Abs(p.x) <= s.x / 2 && Math.Abs(p.y) <= s.y / 2 && Math.Abs(p.z) <= s.z / 2) {
				maxDistance = t;
				hit.transform = g.transform;
			}
		}
		return hit.transform != null;
	}
}

public enum KeyCode { Space, Return, K, Comma, Period }

// held names: Space, Fire1, Vertical=1
public static class Input {
	static string[] held = { }, last = { };
	public static void Hold(string names) {
		last = held;
		held = names.Split(' ');
	}
	public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
	public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
	public static bool GetButtonDown(string name) => held.Contains(name) && !last.Contains(name);
	public static float GetAxis(string name) => held.Where(n => n.StartsWith(name + "=")).Sum(n => float.Parse(n.Split('=')[1]));
}

public static class Application {
	public static string levelAsked;
	public static List<GameObject> objects = new();
	public static void LoadLevel(string name) => levelAsked = name;
}

/// <summary>
/// Fixed at 0.02 seconds, where Unity measures each frame.
/// </summary>
public static class Time { public static float deltaTime = 0.02F; }

public static class Debug {
	public static void Log(object message) => Console.WriteLine(message);
}
