// Stand-in for the Unity engine: only the members the game's scripts call, plus the loaded scene,
// the frame step, the key press and the wheels' ground that the host in example/ drives.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform = new Transform();
		public List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>
		/// Unity runs Awake at once when a component is added to an active object; this stub runs
		/// no method until Start in the next Frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { name = name, gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, object value)
		{
			// A message that no component has is dropped silently here, while Unity's SendMessage
			// by default logs an error when it finds no receiver.
			foreach (var component in components.ToArray())
				component.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		// Calls a method of this component by name, private ones too; an exception is printed, as Unity logs it.
		public void Call(string methodName, params object[] args)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			try
			{
				method.Invoke(this, args);
			}
			catch (Exception e)
			{
				e = e.InnerException ?? e;
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Engine.time + time));
		}

		public bool IsInvoking(string methodName)
		{
			return Engine.invokes.Exists(i => i.behaviour == this && i.method == methodName);
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class Collider : Component
	{
	}

	public struct WheelHit
	{
		public Collider collider;
	}

	public class WheelCollider : Collider
	{
		public Collider ground;

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit { collider = ground };
			return ground != null;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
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

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	// Kept in memory: empty at start, so every key reads 0.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			int value;
			values.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get { return Engine.frame * timeScale; } }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keyDown == key; }
		public static bool GetKeyUp(KeyCode key) { return Engine.keyUp == key; }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loaded; } }
		public static string loadedLevelName { get { return Engine.scenes[Engine.loaded]; } }

		public static void LoadLevel(int index)
		{
			Engine.pending = index;
		}

		public static void LoadLevel(string name)
		{
			// An unknown name gives index -1, which leaves nothing pending, so no load happens and
			// nothing is logged, unlike Unity, which logs an error.
			LoadLevel(Array.IndexOf(Engine.scenes, name));
		}

		public static void Quit()
		{
			Engine.quit = true;
			Console.WriteLine("quit");
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open " + url);
		}
	}

	// The stand-in's own part: the build's scenes, the loaded scene's objects, the pending Invokes and the frame.
	public static class Engine
	{
		public const float frame = 0.02f;
		public static string[] scenes = { "Menu", "scene1", "scene2" };
		public static Action<int> build;
		public static List<GameObject> objects = new List<GameObject>();
		public static int loaded, pending = -1;
		public static bool quit;
		public static KeyCode keyDown, keyUp;
		internal static double time;
		internal static List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();

		public static void Load(int index)
		{
			objects.Clear();
			invokes.Clear();
			loaded = index;
			build(index);
		}

		// Runs one frame; true when it ended by loading a level.
		public static bool Frame()
		{
			time += Time.deltaTime;
			foreach (var o in objects.ToArray())
				foreach (var behaviour in o.components.OfType<MonoBehaviour>().ToArray())
				{
					if (!o.activeSelf)
						break;
					if (!behaviour.started)
					{
						behaviour.started = true;
						behaviour.Call("Start");
					}
					// FixedUpdate runs once per frame here whenever timeScale is above zero,
					// unlike Unity, which runs it on its own fixed step, zero or more times a
					// frame.
					if (Time.timeScale > 0)
						behaviour.Call("FixedUpdate");
					behaviour.Call("Update");
				}
			foreach (var invoke in invokes.Where(i => i.due <= time).ToArray())
			{
				invokes.Remove(invoke);
				invoke.behaviour.Call(invoke.method);
			}
			return LoadPending();
		}

		// Loads the level asked for by LoadLevel, as Unity does at the end of the frame; true when there was one.
		public static bool LoadPending()
		{
			if (pending < 0)
				return false;
			var next = pending;
			pending = -1;
			Load(next);
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Button : Component
	{
		public bool interactable;
	}
}
