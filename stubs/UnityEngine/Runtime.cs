// Stand-in for the Unity engine (UnityEngine): application, time, input, logging, player prefs, resources and WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine {
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
	public enum SystemLanguage { English, Russian, Unknown }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Application {
		static string dataPath = Path.Combine(Path.GetTempPath(), "unity-data");
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static string productName = "Assembly-CSharp";
		public static string version = "1.0";
		public static string identifier = "com.DefaultCompany.AssemblyCSharp";
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage {
			get {
				string lang = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
				// Only ru, en and iv (the invariant culture) are mapped in this stub; every other
				// culture gives Unknown, whereas Unity reports many more languages.
				return lang == "ru" ? SystemLanguage.Russian : lang == "en" || lang == "iv" ? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}
		public static string persistentDataPath {
			get { return dataPath; }
			set { dataPath = value; Directory.CreateDirectory(value); }
		}
		public static string loadedLevelName { get; internal set; }
		// The last URL opened, as a store page or browser would have shown it.
		public static string openedURL { get; private set; }
		/// <summary>
		/// Here the URL is only recorded and logged; Unity opens it in a browser or store.
		/// </summary>
		public static void OpenURL(string url) {
			openedURL = url;
			Debug.Log("OpenURL: " + url);
		}
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
		internal static void log(string message, LogType type) {
			Console.WriteLine(message);
			// The stack trace passed to listeners is always empty in this stub, while Unity passes
			// one.
			if (logMessageReceived != null) logMessageReceived(message, string.Empty, type);
		}
	}

	public static class Debug {
		public static void Log(object message) { Application.log(message == null ? "Null" : message.ToString(), LogType.Log); }
		/// <summary>
		/// This stub puts "Error: " before the message; Unity logs the message itself.
		/// </summary>
		public static void LogError(object message) { Application.log("Error: " + message, LogType.Error); }
		public static void LogException(Exception e) { Application.log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace, LogType.Exception); }
	}

	public static class Time {
		/// <summary>
		/// A writable field fixed at 1/60 s in this stub, not the measured, read-only frame time of
		/// Unity.
		/// </summary>
		public static float deltaTime = 1f / 60;
		public static float time { get; internal set; }
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	public static class Input {
		static bool held, down, up;
		public static Vector3 acceleration = new Vector3(0, -1, 0);
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// The button argument is ignored in this stub, so every button reads as the one mouse
		/// state; Unity tracks each button.
		/// </summary>
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButtonUp(int button) { return up; }
		// Host: presses or releases the mouse button for the next frame.
		public static void SetMouseButton(bool pressed) {
			down = pressed && !held;
			up = !pressed && held;
			held = pressed;
		}
		internal static void endFrame() { down = up = false; }
		internal static void reset() {
			held = down = up = false;
			acceleration = new Vector3(0, -1, 0);
			mousePosition = Vector3.zero;
			touches = new Touch[0];
		}
	}

	public static class Screen {
		public static int width = 800, height = 480;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class SystemInfo {
		public static string deviceModel { get { return "Stand-in host (" + Environment.OSVersion.Platform + ")"; } }
		/// <summary>
		/// Always Desktop here; Unity reports the real device type.
		/// </summary>
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static float value { get { return (float)random.NextDouble(); } }
		public static void InitState(int seed) { random = new System.Random(seed); }
	}

	// Kept in a plain JSON file in Application.persistentDataPath, so values survive a restart.
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs;
		static string loadedFrom;

		static Dictionary<string, object> data() {
			string file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
			if (prefs == null || loadedFrom != file) {
				loadedFrom = file;
				prefs = new Dictionary<string, object>();
				if (File.Exists(file)) {
					foreach (KeyValuePair<string, JsonElement> p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))) {
						prefs[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString();
					}
				}
			}
			return prefs;
		}
		static void set(string key, object value) {
			data()[key] = value;
			File.WriteAllText(loadedFrom, JsonSerializer.Serialize(prefs));
		}
		public static bool HasKey(string key) { return data().ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return data().TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { set(key, value); }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { object v; return data().TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetString(string key, string value) { set(key, value); }
	}

	public static class Resources {
		internal static Dictionary<string, List<Object>> assets = new Dictionary<string, List<Object>>();
		public static Object Load(string path, Type systemTypeInstance) {
			List<Object> found;
			if (assets.TryGetValue(path, out found)) {
				foreach (Object o in found) {
					if (systemTypeInstance.IsInstanceOfType(o)) return o;
				}
			}
			return null;
		}
		// Host: registers an asset (a prefab GameObject, a sprite, a clip, a text) under a path.
		public static void Add(string path, Object asset) {
			if (asset is GameObject) markAsset(((GameObject)asset).transform);
			if (!assets.ContainsKey(path)) assets[path] = new List<Object>();
			assets[path].Add(asset);
		}
		static void markAsset(Transform t) {
			t.gameObject.asset = true;
			foreach (Transform child in t.children) markAsset(child);
		}
	}

	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	// A real HTTP request: the form's fields are POSTed form-encoded in the background.
	public class WWW {
		static HttpClient client = new HttpClient();
		Task<string> request;
		public WWW(string url, WWWForm form) {
			request = Task.Run(async delegate {
				HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				response.EnsureSuccessStatusCode();
				return await response.Content.ReadAsStringAsync();
			});
		}
		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : string.Empty; } }
		public string error { get { return request.IsFaulted ? request.Exception.InnerException.Message : null; } }
	}
}
