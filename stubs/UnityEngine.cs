// Stand-in for the Unity engine (namespace UnityEngine), which can't be had here: only the members
// that src/ calls, and Engine, the least that the start needs to drive it. Nothing is rendered; each
// visible effect prints one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The start's handle on the engine: scenes by name, the scene's objects, one frame.</summary>
	public static class Engine
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static string pending;
		static List<Action> later = new List<Action>();

		/// <summary>Runs an action at the start of the next frame, as a plug-in's answer arrives.</summary>
		public static void NextFrame(Action action) => later.Add(action);

		public static void Press(string key) => Input.pressed.Add(key);

		public static T Find<T>() => objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

		public static void Load(string name)
		{
			pending = null;
			objects.Clear();
			Camera.main = null;
			Application.loadedLevelName = name;
			scenes[name]();
			Console.WriteLine("level loaded: " + name);
		}

		public static void Frame(float deltaTime = 1 / 30f)
		{
			var answers = later;
			later = new List<Action>();
			answers.ForEach(a => a());
			var live = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			var fresh = live.Where(b => !b.started).ToList();
			// Awake waits for the first frame and runs just before Start in this stub; Unity calls
			// it as soon as the component is added or the scene loads.
			fresh.ForEach(b => { b.started = true; b.Call("Awake"); });
			fresh.ForEach(b => b.Call("Start"));
			live.ForEach(b => b.Call("Update"));
			live.ForEach(b => b.Resume(deltaTime * Time.timeScale));
			live.ForEach(b => b.Call("LateUpdate"));
			Input.pressed.Clear();
			if (pending != null) Load(pending);
		}
	}

	public class GameObject
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf = true;

		public GameObject()
		{
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value) => activeSelf = value;
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.GetComponent<Renderer>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		readonly List<IEnumerator> coroutines = new List<IEnumerator>();

		internal object Call(string method) =>
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

		public void StartCoroutine(string methodName)
		{
			var routine = (IEnumerator)Call(methodName);
			if (routine.MoveNext()) coroutines.Add(routine);
		}

		internal void Resume(float scaledTime)
		{
			foreach (var routine in coroutines.ToList())
			{
				if (routine.Current is WaitForSeconds wait && (wait.seconds -= scaledTime) > 0) continue;
				if (!routine.MoveNext()) coroutines.Remove(routine);
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component { public Vector3 position; }

	public class Renderer : Component { public Material[] materials; }

	public class Material { public Color color; }

	public class Camera : Component
	{
		/// <summary>
		/// Here a plain field, set by the scene builder and cleared by Load; in Unity, it is the
		/// first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1;
		/// <summary>World units are taken as pixels.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
	}

	public record struct Vector3(float x, float y, float z);

	public record struct Rect(float x, float y, float width, float height);

	public record struct Color(float r, float g, float b, float a = 1)
	{
		/// <summary>
		/// Prints floats in their default format; Unity prints each channel with three decimals, as
		/// in RGBA(1.000, 0.000, 0.000, 1.000).
		/// </summary>
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 600 in this stub; Unity reports the real screen or window size.
		/// </summary>
		public static int width = 800, height = 600;
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape, F9 }

	public static class Input
	{
		internal static readonly HashSet<string> pressed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());
		public static bool GetKeyDown(string name) => pressed.Contains(name);
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>The level is loaded at the end of the frame.</summary>
		public static void LoadLevel(string name) => Engine.pending = name;

		public static void Quit()
		{
			Engine.quit = true;
			Console.WriteLine("quit");
		}

		/// <summary>Writes a blank file: nothing is rendered.</summary>
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(filename, new byte[0]);
			Console.WriteLine("screenshot saved: " + filename);
		}
	}

	public class ExecuteInEditMode : Attribute { }

	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
