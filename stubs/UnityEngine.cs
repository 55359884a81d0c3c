// A plain stand-in for the Unity engine: only the members that src/ and the start call, and a
// frame loop (Engine.Frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Equality here is exact, field by field, while Unity's == treats nearly equal vectors as
	/// equal.
	/// </summary>
	public record struct Vector3(float x, float y, float z) {
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 forward => new(0, 0, 1);
		public static Vector3 right => new(1, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public static float Distance(Vector3 a, Vector3 b) {
			var d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	// A turn of angle degrees about the up axis, all the scripts need.
	public struct Quaternion {
		internal float angle;
	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 eulerAngles { get => new(0, rotation.angle, 0); set { rotation.angle = value.y; } }
		public Vector3 forward => new((float)Math.Sin(rotation.angle * Math.PI / 180), 0, (float)Math.Cos(rotation.angle * Math.PI / 180));
		// The scripts turn about their own position and the up axis only.
		public void RotateAround(Vector3 point, Vector3 axis, float angle) { rotation.angle += angle; }
	}

	public class Object {
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			// Copies keep the original's name, where Unity appends (Clone), and their components
			// are shallow copies.
			var copy = new GameObject(original.name);
			foreach (var c in original.components)
				copy.Add((Component)c.MemberwiseClone());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		public static void Destroy(GameObject obj, float t = 0) {
			Engine.At(null, t, () => Engine.scene.Remove(obj));
		}
	}

	public class GameObject : Object {
		public string name;
		public Transform transform = new();
		public bool activeSelf = true;
		internal bool started;
		internal List<Component> components = new();
		public GameObject(string name, params Type[] components) {
			this.name = name;
			foreach (var t in components)
				Add((Component)Activator.CreateInstance(t));
			Engine.scene.Add(this);
		}
		internal void Add(Component c) {
			c.gameObject = this;
			components.Add(c);
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		/// <summary>
		/// Only sets the flag, and unlike Unity it sends no OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public static GameObject Find(string name) => Engine.scene.Find(o => o.activeSelf && o.name == name);
		/// <summary>
		/// A message that no component handles is ignored here, while Unity by default logs an
		/// error.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (var c in components)
				c.Call(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Animation animation => gameObject.GetComponent<Animation>();
		static HashSet<string> errors = new();
		// A script's error is shown once and the frame goes on.
		internal void Call(string methodName, object value) {
			var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { m?.Invoke(this, value == null ? null : new[] { value }); }
			catch (TargetInvocationException e) {
				var error = $"{GetType()}.{methodName}: {e.InnerException.Message}";
				if (errors.Add(error)) Console.Error.WriteLine(error);
			}
		}
	}

	public class MonoBehaviour : Component {
		public void Invoke(string methodName, float time) {
			Engine.At(gameObject, time, () => Call(methodName, null));
		}
		public void StartCoroutine(IEnumerator routine) {
			// An inactive object silently starts nothing here, where Unity logs an error, and
			// every yield must be a WaitForSeconds.
			if (gameObject.activeSelf && routine.MoveNext())
				Engine.At(gameObject, ((WaitForSeconds)routine.Current).seconds, () => StartCoroutine(routine));
		}
	}

	public record WaitForSeconds(float seconds);

	public class Animation : Component {
		public string clip;
		public void Play(string animation) { clip = animation; }
	}

	public class Rigidbody : Component { }

	// A trigger is entered by a collider with a Rigidbody that comes within 1 unit.
	public class Collider : Component {
		public bool isTrigger;
	}

	public class NavMeshAgent : Component {
		public float speed = 3.5f;
		Vector3? destination;
		public void SetDestination(Vector3 target) { destination = target; }
		internal void Move() {
			if (destination is Vector3 to)
				transform.position += (to - transform.position) * Math.Min(1, speed * Time.deltaTime / Vector3.Distance(to, transform.position));
		}
	}

	public static class Time {
		public static float deltaTime = 0.02f, time;
	}

	public static class Input {
		public static Dictionary<string, float> axes = new();
		public static string keyDown;
		/// <summary>
		/// An axis never set reads 0 here, where Unity throws for an axis that is not set up.
		/// </summary>
		public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetKeyDown(string name) => name == keyDown;
	}

	public static class Random {
		static System.Random random = new();
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// The stand-in's own frame loop, no Unity member.
	public static class Engine {
		public static List<GameObject> scene = new();
		static List<(GameObject owner, int frame, Action run)> timers = new();
		static HashSet<(Collider, Collider)> touching = new();
		static int frame;

		internal static void At(GameObject owner, float seconds, Action run) {
			timers.Add((owner, frame + (int)Math.Round(seconds / Time.deltaTime), run));
		}

		public static void Frame() {
			Each(o => { if (!o.started) { o.started = true; o.SendMessage("Start"); } });
			Each(o => o.SendMessage("FixedUpdate"));
			Each(o => o.GetComponent<NavMeshAgent>()?.Move());
			Each(o => Each(other => Touch(o, other)));
			Each(o => o.SendMessage("Update"));
			Time.time = ++frame * Time.deltaTime;
			var due = timers.FindAll(t => t.frame <= frame);
			timers.RemoveAll(t => t.frame <= frame);
			foreach (var t in due)
				if (t.owner == null || t.owner.activeSelf && scene.Contains(t.owner)) t.run();
		}

		static void Each(Action<GameObject> act) {
			foreach (var o in scene.ToArray())
				if (o.activeSelf) act(o);
		}

		static void Touch(GameObject o, GameObject other) {
			var trigger = o.GetComponent<Collider>();
			var c = other.GetComponent<Collider>();
			if (trigger == null || c == null || !trigger.isTrigger || other.GetComponent<Rigidbody>() == null) return;
			if (Vector3.Distance(o.transform.position, other.transform.position) >= 1)
				touching.Remove((trigger, c));
			else if (touching.Add((trigger, c)))
				o.SendMessage("OnTriggerEnter", c);
		}
	}
}
