// A plain stand-in for the Unity engine: only the members that the game's scripts call, and a
// small frame loop (Engine.Step) that plays the engine's part. It renders nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Unlike Unity, which copies the original with all its components and uses the given
		/// rotation, this gives a new object holding only a Transform, with the given position and
		/// no rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			return clone;
		}

		/// <summary>
		/// Unity also treats a destroyed object as false; here only null is false.
		/// </summary>
		public static implicit operator bool(Object o) {
			return o != null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.Resume(routine);
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name) {
			return Engine.scene.Find(o => o.activeSelf && o.name == name);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;
		public Transform parent { get; private set; }
		readonly List<Transform> children = new List<Transform>();

		// The position is kept as it is, whatever worldPositionStays says.
		public void SetParent(Transform newParent, bool worldPositionStays) {
			parent?.children.Remove(this);
			parent = newParent;
			newParent.children.Add(this);
		}

		public Transform FindChild(string childName) {
			return children.Find(c => c.gameObject.name == childName);
		}

		/// <summary>
		/// Unity composes the rotation and reports eulerAngles in the 0 to 360 range; this stub
		/// only adds to each angle, so values grow without wrapping.
		/// </summary>
		public void Rotate(float x, float y, float z) {
			eulerAngles = new Vector3(eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString() {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity;
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) {
			return values.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen {
		/// <summary>
		/// Fixed here; in Unity this is the width of the current window or screen.
		/// </summary>
		public static int width { get { return 1280; } }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public static class Application {
		public static int loadedLevel { get; private set; }

		// Ends the current scene, its objects and coroutines; the caller builds the next one.
		public static void LoadLevel(int index) {
			Engine.scene.Clear();
			Engine.waiting.Clear();
			loadedLevel = index;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The engine's frame loop: Start once before a script's first frame, then FixedUpdate and
	/// Update on every script of an active object, then the coroutines whose wait is over.
	/// </summary>
	public static class Engine {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<(IEnumerator routine, float resumeAt)> waiting = new List<(IEnumerator, float)>();

		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			var due = waiting.ToArray();
			MonoBehaviour[] scripts = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour script in scripts) {
				if (Playing(script) && !script.started) {
					script.started = true;
					Call(script, "Start");
				}
			}
			foreach (MonoBehaviour script in scripts)
				Call(script, "FixedUpdate");
			foreach (MonoBehaviour script in scripts)
				Call(script, "Update");
			foreach (var wait in due) {
				if (Time.time >= wait.resumeAt && waiting.Remove(wait))
					Resume(wait.routine);
			}
		}

		// Runs the coroutine up to its next yield: null waits a frame, WaitForSeconds its time.
		internal static void Resume(IEnumerator routine) {
			if (routine.MoveNext())
				waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
		}

		static bool Playing(MonoBehaviour script) {
			return script.gameObject.activeSelf && scene.Contains(script.gameObject);
		}

		static void Call(MonoBehaviour script, string method) {
			if (Playing(script) && script.started)
				script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
