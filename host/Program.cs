// The host: does Unity's part for the game's scripts. It loads a scene, runs frames with the given tilt, then takes
// the player's taps and tilt from redirected input, one command a line, prints the screen and quits.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	public static void Main(string[] args) {
		Application.persistentDataPath = System.IO.Path.GetFullPath("data");
		Scenes.register();
		Application.LoadLevel(args.Length > 0 ? args[0] : "MainMenu");
		int frames = args.Length > 1 ? int.Parse(args[1]) : 1;
		if (args.Length > 3) Input.acceleration = new Vector3(float.Parse(args[2], CultureInfo.InvariantCulture), float.Parse(args[3], CultureInfo.InvariantCulture), 0);
		Engine.RunFrame();
		for (int i = 0; i < frames; i++) Engine.RunFrame();
		if (Console.IsInputRedirected) {
			string line;
			while ((line = Console.ReadLine()) != null) command(line);
		}
		screen();
		Engine.Quit();
	}

	// One line of input: "tap X Y", "tilt X Y", "run N" or "screen".
	public static void command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x = 0, y = 0;
		int n;
		bool point = words.Length == 3 && number(words[1], out x) && number(words[2], out y);
		if (point && words[0] == "tap") tap(new Vector3(x, y, 0));
		else if (point && words[0] == "tilt") Input.acceleration = new Vector3(x, y, 0);
		else if (words.Length == 2 && words[0] == "run" && int.TryParse(words[1], out n)) {
			for (int i = 0; i < n; i++) Engine.RunFrame();
		} else if (words.Length == 1 && words[0] == "screen") screen();
		else Console.WriteLine("unknown command: " + line);
	}

	static bool number(string word, out float value) {
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	// A finger pressed for one frame and lifted the next at the screen point that the main camera shows at a world point.
	public static void tap(Vector3 world) {
		Input.mousePosition = Camera.main.WorldToScreenPoint(world);
		Input.touches = new Touch[] { new Touch { phase = TouchPhase.Began, position = Input.mousePosition } };
		Input.SetMouseButton(true);
		Engine.RunFrame();
		Input.touches[0].phase = TouchPhase.Ended;
		Input.SetMouseButton(false);
		Engine.RunFrame();
		Input.touches = new Touch[0];
	}

	static void screen() {
		Console.WriteLine("--- screen ---");
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine(text.name + ": " + text.text);
		foreach (SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>()) {
			if (sprite.sprite != null) Console.WriteLine(sprite.name + ": [" + sprite.sprite.name + "]");
		}
		foreach (string label in GUI.labels) Console.WriteLine("label: " + label);
		foreach (ButtonScript button in UnityEngine.Object.FindObjectsOfType<ButtonScript>()) {
			Vector3 p = button.transform.position;
			Console.WriteLine("button " + button.name + ": " + p.x.ToString("0.##", CultureInfo.InvariantCulture) + " " + p.y.ToString("0.##", CultureInfo.InvariantCulture));
		}
	}
}
