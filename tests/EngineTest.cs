using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and empty prefs, with the host's scenes and resources registered.
public abstract class EngineTest : IDisposable {
	protected readonly List<string> log = new List<string>();
	protected readonly List<string> errors = new List<string>();

	protected EngineTest() {
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
		Scenes.register();
		Application.logMessageReceived += onLog;
	}

	public void Dispose() {
		Application.logMessageReceived -= onLog;
		Engine.Reset();
	}

	void onLog(string message, string stackTrace, LogType type) {
		log.Add(message);
		if (type == LogType.Error || type == LogType.Exception) errors.Add(message);
	}

	// Loads a scene of the host and runs its first frame (Start).
	protected void load(string scene) {
		Application.LoadLevel(scene);
		Engine.RunFrame();
		Engine.RunFrame();
	}

	protected static void frames(int count) {
		for (int i = 0; i < count; i++) Engine.RunFrame();
	}

	// Quits and starts the program anew on the same data folder.
	protected void restart() {
		Engine.Quit();
		Engine.Reset();
		Scenes.register();
	}

	// A mouse press and release at a world point, through Input and the ClickManager.
	protected static void click(Vector3 world) {
		Camera cam = Camera.main;
		float height = 2 * cam.orthographicSize, width = height * Screen.width / Screen.height;
		Vector3 c = cam.transform.position;
		Input.mousePosition = new Vector3(((world.x - c.x) / width + 0.5f) * Screen.width, ((world.y - c.y) / height + 0.5f) * Screen.height, 0);
		Input.SetMouseButton(true);
		Engine.RunFrame();
		Input.SetMouseButton(false);
		Engine.RunFrame();
	}

	protected static void click(string name) {
		click(GameObject.Find(name).transform.position);
	}

	protected static T find<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}
}
