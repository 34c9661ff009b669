// Stand-in for the Unity engine, which does not run here: only the types and members that src/ and the
// player call, and a plain frame loop (Engine.Run) with a fixed step that runs the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Action<string> Build;                         //Builds a scene's objects by name.
		internal static List<(float due, Action run)> later = new List<(float, Action)>();

		internal static void Later(float delay, Action run) => later.Add((Time.time + delay, run));

		internal static void Co(MonoBehaviour owner, IEnumerator routine)
		{
			if (owner?.gameObject.activeSelf == false) return;
			if (routine.MoveNext()) Later((routine.Current as WaitForSeconds)?.seconds ?? 0.001f, () => Co(owner, routine));
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--)
			{
				var all = objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
				// Awake and OnEnable run on the first frame of Run that sees the behaviour active,
				// not at load time as in Unity.
				foreach (var b in all.Where(b => !b.awoken)) { b.awoken = true; b.Call("Awake"); b.Call("OnEnable"); }
				foreach (var b in all.Where(b => b.enabled && b.gameObject.activeSelf))
				{
					if (!b.started) { b.started = true; b.Call("Start"); }
					b.Call("Update");
				}
				Time.time += Time.deltaTime;
				for (int i = 0; i < later.Count; i++)
					if (later[i].due <= Time.time + 1e-4f) { var run = later[i].run; later.RemoveAt(i--); run(); }
			}
		}
	}

	public static class Time { public static float time, deltaTime = 0.02f; }

	/// <summary>
	/// This only tests for null, whereas Unity's also gives false for a destroyed object.
	/// </summary>
	public class Object { public static implicit operator bool(Object o) => o != null; }

	public class Component : Object
	{
		public GameObject gameObject;
		public bool enabled = true;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		internal object Call(string method, params object[] args)
		{
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m?.Invoke(this, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray());
		}

		public void Invoke(string method, float time) => Engine.Later(time, () => Call(method));
		public void StartCoroutine(IEnumerator routine) => Engine.Co(this, routine);
		public void StartCoroutine(string method) => StartCoroutine((IEnumerator)Call(method));
	}

	public class GameObject : Object
	{
		public string name;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();
		public GameObject gameObject => this;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			activeSelf = value;
			foreach (var b in components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) b.Call(value ? "OnEnable" : "OnDisable");
		}

		public void SendMessage(string method, object value = null)
		{
			// A method no behaviour has is silently skipped, where Unity's default logs a
			// missing-receiver error.
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(method, value);
		}

		/// <summary>
		/// This finds inactive objects as well, while Unity's GameObject.Find returns only active
		/// ones.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion localRotation;
		List<Transform> children = new List<Transform>();

		public Transform GetChild(int index) => children[index];
		public void SetParent(Transform parent) => parent.children.Add(this);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct RaycastHit { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public class Sprite : Object { }
	public class Animator : Component { }
	public class BoxCollider : Component { }
	public class SpriteRenderer : Component { public Color color = new Color(1, 1, 1, 1); }
	public class TextMesh : Component { public Color color = new Color(1, 1, 1, 1); }

	public static class Mathf { public static int FloorToInt(float f) => (int)Math.Floor(f); }

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine(message);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the process, unlike Unity, which saves them to disk.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	public class AsyncOperation
	{
		public float progress;
		public bool allowSceneActivation;

		internal IEnumerator Load(string scene)
		{
			while (progress < 0.9f || !allowSceneActivation)
			{
				progress = Math.Min(0.9f, progress + 0.9f * Time.deltaTime);
				yield return null;
			}
			progress = 1;
			SceneManagement.SceneManager.LoadScene(scene);
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public float fillAmount = 1;
		public Color color = new Color(1, 1, 1, 1);
		/// <summary>
		/// The alpha is set at once on color and the duration is ignored, while Unity fades the
		/// renderer's alpha over the given time.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => color.a = alpha;
	}

	public class Text : Component { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string name)
		{
			// The new scene is built immediately, while Unity finishes a LoadScene on the next
			// frame.
			foreach (var g in Engine.objects) g.SetActive(false);
			Engine.objects.Clear();
			Engine.later.Clear();
			Engine.Build(name);
		}

		public static AsyncOperation LoadSceneAsync(string name)
		{
			var operation = new AsyncOperation();
			Engine.Co(null, operation.Load(name));
			return operation;
		}
	}
}
