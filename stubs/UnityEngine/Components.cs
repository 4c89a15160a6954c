// Stand-in for the Unity engine (UnityEngine): the built-in components, 2D physics queries, GUI and UI, holding what the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public static Camera main {
			get {
				foreach (Camera c in (Camera[])FindObjectsOfType(typeof(Camera))) {
					if (c.enabled && c.tag == "MainCamera") return c;
				}
				return null;
			}
		}
		/// <summary>
		/// Always treats the camera as orthographic and unrotated, using only orthographicSize and
		/// position; Unity applies the camera's own projection and rotation.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float height = 2 * orthographicSize, width = height * Screen.width / Screen.height;
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x / Screen.width - 0.5f) * width, p.y + (position.y / Screen.height - 0.5f) * height, p.z + position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) {
			float height = 2 * orthographicSize, width = height * Screen.width / Screen.height;
			Vector3 p = transform.position;
			return new Vector3(((position.x - p.x) / width + 0.5f) * Screen.width, ((position.y - p.y) / height + 0.5f) * Screen.height, position.z - p.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 position) {
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}
	}

	public class Sprite : Object {
		/// <summary>
		/// Every sprite has the same unit box at the origin; Unity derives a sprite's bounds from
		/// its rectangle, pivot and pixels per unit.
		/// </summary>
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
	}
	public class AudioClip : Object { }
	public class TextAsset : Object {
		public string text;
		public TextAsset(string text) { this.text = text; }
	}
	public class PhysicsMaterial2D : Object {
		public float friction = 0.4f, bounciness;
	}

	public class Renderer : Component {
		/// <summary>
		/// A zero-size box at the position, where Unity's covers the rendered geometry.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public override Bounds bounds {
			get {
				if (sprite == null) return base.bounds;
				return new Bounds(transform.TransformPoint(sprite.bounds.center), Vector3.Scale(sprite.bounds.size, transform.lossyScale));
			}
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;
		// The clip last given to PlayOneShot, as a speaker would have sounded it. A disabled source plays nothing.
		public AudioClip lastOneShot;
		/// <summary>
		/// isPlaying stays true until Stop, since nothing here ends the clip; Unity clears it when
		/// a clip that does not loop finishes.
		/// </summary>
		public void Play() { isPlaying = enabled; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { if (enabled) lastOneShot = clip; }
	}

	public class Animator : Behaviour {
		Dictionary<string, int> integers = new Dictionary<string, int>();
		public void SetInteger(string name, int value) { integers[name] = value; }
		public int GetInteger(string name) { int v; return integers.TryGetValue(name, out v) ? v : 0; }
	}

	public class Rigidbody2D : Component {
		public bool isKinematic;
		public Vector2 centerOfMass;
	}

	public struct JointSuspension2D {
		public float dampingRatio, frequency, angle;
	}
	public class WheelJoint2D : Behaviour {
		public JointSuspension2D suspension;
		public bool useMotor;
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { LayerMask m; m.value = value; return m; }
	}

	public abstract class Collider2D : Behaviour {
		public PhysicsMaterial2D sharedMaterial;
		public bool isTrigger;
		public Vector2 offset;
		internal abstract bool overlaps(Vector2 center, float radius);
	}
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		internal override bool overlaps(Vector2 center, float radius) {
			Vector2 p = transform.InverseTransformPoint(center), s = transform.lossyScale;
			float r = radius / Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			float dx = Math.Max(Math.Abs(p.x - offset.x) - size.x / 2, 0), dy = Math.Max(Math.Abs(p.y - offset.y) - size.y / 2, 0);
			return dx * dx + dy * dy <= r * r;
		}
	}
	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal override bool overlaps(Vector2 center, float r) {
			Vector3 s = transform.lossyScale;
			return (center - (Vector2)transform.TransformPoint(offset)).magnitude <= r + radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
		}
	}
	public class EdgeCollider2D : Collider2D {
		public Vector2[] points = new Vector2[] { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
		internal override bool overlaps(Vector2 center, float radius) {
			for (int i = 0; i + 1 < points.Length; i++) {
				Vector2 a = transform.TransformPoint(points[i] + offset), b = transform.TransformPoint(points[i + 1] + offset), ab = b - a;
				float len = ab.x * ab.x + ab.y * ab.y;
				float t = len == 0 ? 0 : Mathf.Clamp01(((center.x - a.x) * ab.x + (center.y - a.y) * ab.y) / len);
				if ((a + ab * t - center).magnitude <= radius) return true;
			}
			return false;
		}
	}

	public class Collision2D {
		public Collision2D(Collider2D collider) { this.collider = collider; }
		public Collider2D collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);
		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) {
			foreach (Collider2D c in (Collider2D[])Object.FindObjectsOfType(typeof(Collider2D))) {
				if (c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && c.overlaps(point, radius)) return c;
			}
			return null;
		}
	}

	public class GUIStyle { }
	public class GUISkin { public GUIStyle label; }
	public static class GUI {
		public static GUISkin skin = new GUISkin();
		// The labels drawn in the last frame's OnGUI, for a host to show.
		public static readonly List<string> labels = new List<string>();
	}
	public static class GUILayout {
		/// <summary>
		/// The area rectangle is ignored and Label only records the text, where Unity lays out and
		/// draws it.
		/// </summary>
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void Label(string text) { GUI.labels.Add(text); }
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text = string.Empty;
		public Color color = new Color(0, 0, 0);
	}
	public class Image : MonoBehaviour {
		public float fillAmount = 1;
	}
}
