// A plain stand-in for the Unity engine (not the engine): only the types and members the game's scripts use, plus
// the few that the host (play/) and the tests need to do the engine's part. There is no renderer, speaker or
// browser: what a player would see or hear prints one line on standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message) => Console.WriteLine(message);
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value)
		{
			if (value != activeSelf)
				Console.WriteLine((value ? "shown: " : "hidden: ") + name);
			activeSelf = value;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Unlike Unity, adding a MonoBehaviour here calls neither Awake nor OnEnable; Scenes.Open
		/// sends OnEnable itself.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		// Calls methodName, public or not, on each of the object's components that has one, as Unity's does.
		public void SendMessage(string methodName, object value = null)
		{
			var arguments = value == null ? new object[0] : new[] { value };
			// When no component has the method, nothing happens here, whereas Unity's default
			// SendMessage logs an error for a missing receiver.
			foreach (var component in components.ToArray())
			{
				var method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Select(p => p.ParameterType)
						.SequenceEqual(arguments.Select(a => a.GetType())));
				method?.Invoke(component, arguments);
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 normalized
		{
			// A zero vector gives NaN components here, while Unity's normalized returns the zero
			// vector.
			get { var length = (float)Math.Sqrt(x * x + y * y + z * z); return new Vector3(x / length, y / length, z / length); }
		}
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 forward = new Vector3(0, 0, 1);

		public void LookAt(Transform target)
		{
			var toTarget = (target.position - position).normalized;
			if (!toTarget.Equals(forward))
				Console.WriteLine($"{name} turned toward {target.name}: forward {toTarget}");
			forward = toTarget;
		}
	}

	public class AudioSource : Component
	{
		public void Play() => Console.WriteLine("sound: " + name);
	}

	public class Material : Object { }

	public class Sprite : Object { }

	public class SkinnedMeshRenderer : Component
	{
		Material[] slots = new Material[0];
		public Material[] materials
		{
			get => (Material[])slots.Clone();
			set { slots = value; Console.WriteLine($"{name} materials: " + string.Join(", ", value.Select(m => m.name))); }
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public enum ScreenOrientation { Portrait, LandscapeRight }

	public static class Screen
	{
		public static ScreenOrientation orientation;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static bool HasKey(string key) => ints.ContainsKey(key);
		/// <summary>
		/// Save does nothing, and keys live only in memory for the process, unlike Unity, which
		/// writes them to disk.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() => ints.Clear();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		// Set by the host: the key released in this frame.
		public static KeyCode released;
		public static bool GetKeyUp(KeyCode key) => key == released;
	}

	public static class Application
	{
		public static bool hasQuit;
		public static void OpenURL(string url) => Console.WriteLine("opened: " + url);
		public static void Quit() { hasQuit = true; Console.WriteLine("quit"); }
	}
}

namespace UnityEngine.UI
{
	public class Button : Component { }

	public class Image : Component
	{
		Sprite shown;
		public Sprite sprite
		{
			get => shown;
			set { shown = value; Console.WriteLine($"{name} icon: {value.name}"); }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		static Scene active;
		/// <summary>
		/// The active scene changes at once here, while Unity's LoadScene completes in the next
		/// frame.
		/// </summary>
		public static void LoadScene(string sceneName) { active.name = sceneName; Console.WriteLine("scene loaded: " + sceneName); }
		public static Scene GetActiveScene() => active;
	}
}

namespace UnityEngine.Advertisements
{
	// LevelSelection imports this namespace and uses nothing from it.
	public static class Advertisement { }
}
