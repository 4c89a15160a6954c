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
		// Each test gets its own fresh data folder. restart() leaves the path as it is, so saved
		// data carries over into the next simulated run.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
		Scenes.register();
		Application.logMessageReceived += onLog;
	}

	public void Dispose() {
		// logMessageReceived is static, so the handler must come off before the reset, or later
		// tests would write into this test's lists.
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
		// Quit runs before Reset so the program can write its data first. The data folder is not
		// changed.
		Engine.Quit();
		Engine.Reset();
		Scenes.register();
	}

	// A tap at a world point, as the host gives it through Input to the ClickManager.
	protected static void click(Vector3 world) {
		Program.tap(world);
	}

	protected static void click(string name) {
		click(GameObject.Find(name).transform.position);
	}

	protected static T find<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}
}
