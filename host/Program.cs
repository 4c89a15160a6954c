// The host: does Unity's part for the game's scripts. It loads a scene, runs frames with the given tilt, quits and prints the screen.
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
		Engine.Quit();
		Console.WriteLine("--- screen ---");
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine(text.name + ": " + text.text);
		foreach (SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>()) {
			if (sprite.sprite != null) Console.WriteLine(sprite.name + ": [" + sprite.sprite.name + "]");
		}
		foreach (string label in GUI.labels) Console.WriteLine("label: " + label);
	}
}
