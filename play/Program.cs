// The start: plays the Unity engine's part. It builds the four scenes' objects as the scene files
// would hold them, loads the splash, and plays the game from typed commands, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each scene name maps to an action that builds its objects. Engine.Load clears the previous
	/// objects before calling it, and both Main and the tests register their scenes here.
	/// </summary>
	public static void RegisterScenes()
	{
		Engine.scenes["splash"] = () => new GameObject().AddComponent<Initializer>();
		Engine.scenes["loader"] = () => new GameObject().AddComponent<Loader>();
		Engine.scenes["menu"] = () => BuildCarScene(true);
		Engine.scenes["game"] = () => BuildCarScene(false);
	}

	static void BuildCarScene(bool withPreview)
	{
		var car = new GameObject();
		// Two materials: State and the tests read the paint from index 1.
		car.AddComponent<Renderer>().materials = new[] { new Material(), new Material() };
		var hud = new GameObject().AddComponent<HUDManager>();
		hud.carBody = car;
		hud.colors = new[] { new Color(1, 0, 0), new Color(1, 0.5f, 0), new Color(1, 1, 0), new Color(1, 1, 1), new Color(0, 0, 1), new Color(0.5f, 0, 0.5f) };
		hud.pauseMenuObject = new GameObject();
		// Starts hidden; the tests expect Escape in the game to show it.
		hud.pauseMenuObject.SetActive(false);
		new GameObject().AddComponent<TakeScreenshot>();
		Camera.main = new GameObject().AddComponent<Camera>();
		if (!withPreview) return;
		// The preview corners are in world units, which this engine's camera takes as pixels. On
		// the 800 by 600 screen they span x 100 to 300 and y 200 to 500.
		var preview = new GameObject().AddComponent<Camera>().gameObject.AddComponent<UIViewport>();
		preview.topLeft = new GameObject().transform;
		preview.topLeft.position = new Vector3(100, 500, 0);
		preview.bottomRight = new GameObject().transform;
		preview.bottomRight.position = new Vector3(300, 200, 0);
	}

	public static void Main()
	{
		RegisterScenes();
		Engine.Load("splash");
		string line;
		// Stops when the game calls Application.Quit or when input ends.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Only "command argument" lines count; any other line, or an unknown command, prints
			// nothing.
			if (words.Length != 2) continue;
			// With the invariant culture, "0.5" parses the same under every locale.
			if (words[0] == "wait") Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
			else if (words[0] == "key") Press(words[1]);
			else if (words[0] == "click") Click(words[1]);
			else continue;
			Console.WriteLine(State());
		}
	}

	/// <summary>Runs frames of 1/30 s for that many seconds.</summary>
	public static void Wait(float seconds)
	{
		// The time is rounded to whole frames: 2.4 s gives 72 frames, 0.1 s gives 3, and 0.01 s
		// runs none.
		for (int frame = (int)Math.Round(seconds * 30); frame > 0; frame--) Engine.Frame();
	}

	public static void Press(string key)
	{
		Engine.Press(key);
		// The key counts for this one frame only, because Frame clears the pressed keys at its
		// end.
		Engine.Frame();
	}

	/// <summary>Calls the HUDManager's public method, as the scene's button would.</summary>
	static void Click(string method)
	{
		// A name that matches no public method invokes nothing, but the frame still runs.
		typeof(HUDManager).GetMethod(method)?.Invoke(Engine.Find<HUDManager>(), null);
		Engine.Frame();
	}

	static string State()
	{
		var hud = Engine.Find<HUDManager>();
		var preview = Engine.Find<UIViewport>();
		// The paint and pause parts appear only in scenes with a HUDManager, and the preview part
		// only in the menu.
		return "scene " + Application.loadedLevelName + ", selected " + Globals.selectedColor + ", time scale " + Time.timeScale
			+ (hud == null ? "" : ", paint " + hud.carBody.transform.renderer.materials[1].color + ", pause menu " + (hud.pauseMenuObject.activeSelf ? "shown" : "hidden"))
			+ (preview == null ? "" : ", preview " + preview.GetComponent<Camera>().rect);
	}
}
