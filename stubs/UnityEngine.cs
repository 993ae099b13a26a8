// Stand-in for the game engine's scripting API (UnityEngine and its SceneManagement and
// Serialization parts). It is not the engine: it holds only the members that src/ and example/
// call, enough to create the scripts, send them their messages frame by frame, load scenes, report
// 2D triggers, record what their GUI draws and keep their saved values. The host in example/
// drives it through Engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The engine's loop: the loaded scene, its frames, and what the last frame drew and played.
	/// </summary>
	public static class Engine
	{
		public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
		public static readonly List<GameObject> Objects = new List<GameObject>();
		public static readonly List<string> Drawn = new List<string>();
		public static readonly List<string> Heard = new List<string>();
		public static string SceneName;
		// Button (1-based, in drawing order) whose call returns true during the next OnGUI.
		public static int Click;
		internal static string nextScene;
		static int buttons;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		public static void Load(string name)
		{
			Objects.Clear();
			touching.Clear();
			SceneName = name;
			Time.timeSinceLevelLoad = 0;
			Builders[name]();
		}

		public static void Frame()
		{
			Time.timeSinceLevelLoad += Time.deltaTime;
			Input.down = Input.held && !Input.wasHeld;
			List<MonoBehaviour> fresh = Scripts().Where(s => !s.started).ToList();
			fresh.ForEach(s => s.started = true);
			Send(fresh, "Awake");
			// Unity sends no Main message; here a method named Main runs once, between Awake and
			// Start, on a script's first frame.
			Send(fresh, "Main");
			Send(fresh, "Start");
			Send(Scripts().Where(s => s.started), "Update");
			Triggers();
			Drawn.Clear();
			buttons = 0;
			Send(Scripts().Where(s => s.started), "OnGUI");
			Click = 0;
			Input.wasHeld = Input.held;
			Input.released = null;
			Input.touches = new Touch[0];
			Objects.RemoveAll(o => o.destroyed);
			if (nextScene != null) {
				string name = nextScene;
				nextScene = null;
				Load(name);
			}
		}

		internal static bool Button(string what)
		{
			buttons++;
			Drawn.Add("[" + buttons + "] button: " + what);
			return buttons == Click;
		}

		static IEnumerable<MonoBehaviour> Scripts()
		{
			return Objects.SelectMany(o => o.components.OfType<MonoBehaviour>());
		}

		// Messages are found by name, public or not, as the engine does.
		static void Send(IEnumerable<MonoBehaviour> scripts, string message, params object[] args)
		{
			foreach (MonoBehaviour s in scripts.ToList()) {
				MethodInfo m = s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				try {
					m?.Invoke(s, args);
				} catch (TargetInvocationException e) {
					Console.Error.WriteLine(e.InnerException);
				}
			}
		}

		// A pair that starts to overlap sends OnTriggerEnter2D to every script on both objects.
		static void Triggers()
		{
			// Unlike Unity, which fires trigger messages only when a collider is a trigger and a
			// Rigidbody2D is involved, every overlapping pair fires here.
			List<Collider2D> all = Objects.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !Collider2D.Overlap(a, b) || !now.Add((a, b)) || touching.Contains((a, b))) {
						continue;
					}
					Send(a.gameObject.components.OfType<MonoBehaviour>(), "OnTriggerEnter2D", b);
					Send(b.gameObject.components.OfType<MonoBehaviour>(), "OnTriggerEnter2D", a);
				}
			}
			touching = now;
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Unity also destroys components and assets, but this stub casts to GameObject, so any
		/// other Object throws InvalidCastException.
		/// </summary>
		public static void Destroy(Object obj)
		{
			((GameObject)obj).destroyed = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject prefab = (GameObject)original;
			GameObject copy = new GameObject(prefab.name) { tag = prefab.tag, layer = prefab.layer };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = prefab.transform.localScale;
			copy.components.AddRange(prefab.components.Select(c => c.CopyTo(copy)));
			return copy;
		}

		/// <summary>
		/// Unity's ToString adds the type in parentheses after the name; this stub returns the bare
		/// name.
		/// </summary>
		public override string ToString()
		{
			return name;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name) : this(name, true)
		{
		}

		/// <summary>With inScene false the object is a prefab, kept out of the scene for Instantiate.</summary>
		public GameObject(string name, bool inScene)
		{
			this.name = name;
			transform.gameObject = this;
			if (inScene) {
				Engine.Objects.Add(this);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			// Scene data holds a style in every serialized GUIStyle field.
			foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null)) {
				f.SetValue(c, new GUIStyle());
			}
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(o => o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Objects.Where(o => o.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		internal Component CopyTo(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
			Engine.Heard.Add("sound: " + gameObject.name);
		}
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material() };
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Texture : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Collider2D : Behaviour
	{
		// Half width, half height and corner radius, scaled by the object's localScale.
		internal virtual Vector3 Shape()
		{
			return Vector3.zero;
		}

		internal static bool Overlap(Collider2D a, Collider2D b)
		{
			Vector3 d = a.transform.position - b.transform.position, sa = a.Shape(), sb = b.Shape();
			float dx = Math.Abs(d.x) - sa.x - sb.x, dy = Math.Abs(d.y) - sa.y - sb.y, r = sa.z + sb.z;
			if (dx < 0 && dy < 0) {
				return true;
			}
			dx = Math.Max(dx, 0);
			dy = Math.Max(dy, 0);
			return dx * dx + dy * dy < r * r;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);

		internal override Vector3 Shape()
		{
			return new Vector3(size.x * Math.Abs(transform.localScale.x) / 2, size.y * Math.Abs(transform.localScale.y) / 2, 0);
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Vector3 Shape()
		{
			return new Vector3(0, 0, radius * Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y)));
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);

		public static Vector3 operator /(Vector3 v, float d) => new Vector3(v.x / d, v.y / d, v.z / d);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion
	{
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1, 1, 1);
		public static Color yellow => new Color(1, 0.92f, 0.016f);
		public static Color green => new Color(0, 1, 0);

		public override string ToString()
		{
			// Unity prints every colour as RGBA with three decimals; this stub names white, yellow
			// and green instead.
			return Equals(white) ? "white" : Equals(yellow) ? "yellow" : Equals(green) ? "green" : $"RGBA({r}, {g}, {b}, {a})";
		}
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	public static class Mathf
	{
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public static float Floor(float f)
		{
			return MathF.Floor(f);
		}

		public static int FloorToInt(float f)
		{
			return (int)MathF.Floor(f);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}

		/// <summary>
		/// Unity's float Range can return max; NextDouble is below 1, so here it never does.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 1/60 s, while Unity measures each frame's real duration.
		/// </summary>
		public static float deltaTime => 1 / 60f;
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Screen
	{
		public static int width => 720;
		public static int height => 1280;
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		public static bool hasQuit;

		public static RuntimePlatform platform => RuntimePlatform.Android;

		/// <summary>
		/// Unity closes the player; this stub only sets hasQuit, which Host checks.
		/// </summary>
		public static void Quit()
		{
			hasQuit = true;
		}
	}

	public enum KeyCode { Escape, Home }

	public enum TouchPhase { Began, Moved }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	/// <summary>The host sets held, mousePosition, released and touches before each frame.</summary>
	public static class Input
	{
		public static bool held;
		public static Vector3 mousePosition;
		public static KeyCode? released;
		public static Touch[] touches = new Touch[0];
		internal static bool down, wasHeld;

		public static int touchCount => touches.Length;

		/// <summary>
		/// Ignores the button number: any button reads the same held state, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button)
		{
			return held;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return down;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return released == key;
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}
	}

	/// <summary>Saved values, kept in the file named by PLAYERPREFS (default ~/.playerprefs).</summary>
	public static class PlayerPrefs
	{
		static string loaded;
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values()
		{
			string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");
			if (path != loaded) {
				loaded = path;
				values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			}
			return values;
		}

		public static int GetInt(string key)
		{
			return Values().TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Values()[key] = value;
			File.WriteAllLines(loaded, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Resources
	{
		/// <summary>A texture for each file in the Resources folder beside the program; null for any other name.</summary>
		public static Object Load(string path)
		{
			// Unity returns null for a missing asset, but here a missing Resources folder makes
			// GetFiles throw. Any matching file gives an empty Texture.
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			return Directory.GetFiles(folder, path + ".*").Length > 0 ? new Texture { name = path } : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	/// <summary>The phone's side: each call is only reported, for the host to print.</summary>
	public class AndroidJavaObject
	{
		public void Call(string methodName, params object[] args)
		{
			Engine.Heard.Add("activity: " + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)new AndroidJavaObject();
		}
	}

	public enum TextAnchor { MiddleCenter }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIContent
	{
		public string text;
		public Texture image;

		public GUIContent(string text, Texture image)
		{
			this.text = text;
			this.image = image;
		}
	}

	public class GUILayoutOption
	{
	}

	/// <summary>Records what OnGUI draws, in order; no layout or pixels.</summary>
	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Engine.Drawn.Add("label: " + text);
		}

		public static void Box(Rect position, Texture image, GUIStyle style)
		{
			Engine.Drawn.Add("box: " + image);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return Engine.Button("" + image);
		}
	}

	public static class GUILayout
	{
		public static bool Button(Texture image, GUIStyle style)
		{
			return Engine.Button("" + image);
		}

		public static bool Button(string text, GUIStyle style)
		{
			return Engine.Button(text);
		}

		public static bool Button(GUIContent content, GUIStyle style)
		{
			return Engine.Button(content.image + " " + content.text);
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options)
		{
			Engine.Drawn.Add("scroll: " + scrollPosition.y);
			return scrollPosition;
		}

		public static GUILayoutOption Width(float width) => new GUILayoutOption();
		public static GUILayoutOption Height(float height) => new GUILayoutOption();
		public static void BeginArea(Rect screenRect) { }
		public static void BeginArea(Rect screenRect, GUIStyle style) { }
		public static void EndArea() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void EndScrollView() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene is swapped at the end of the frame.</summary>
		public static void LoadScene(string sceneName)
		{
			Engine.nextScene = sceneName;
		}
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName)
		{
		}
	}
}
