// Stand-in for the Unity engine's own loop and services: the host calls that wake a scene and run frames,
// Time, Screen, Application, Input, Camera, Physics, Rigidbody, Animation, audio, Resources and the GUI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	// Not a Unity class: what the host program does in Unity's place.
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		// Empties the scene and puts the engine's static state back as it starts.
		public static void NewScene()
		{
			objects.Clear();
			destroyQueue.Clear();
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			Screen.width = 1024;
			Screen.height = 768;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.quit = false;
			Input.mousePosition = new Vector3(0f, 0f, 0f);
			Input.mouseHeld = false;
			Input.touches = new Touch[0];
			Input.keysHeld.Clear();
			Input.Edges();
			GUI.drawn.Clear();
		}

		// Keeps an object out of the scene, as a prefab asset; Instantiate puts clones of it in.
		public static void MakePrefab(GameObject prefab) { prefab.prefab = true; }

		// Awake, then OnEnable, on each component of the active objects, in the order they were built.
		public static void Wake() { Wake(objects.ToList()); }

		internal static void Wake(IEnumerable<GameObject> scene)
		{
			foreach (GameObject g in scene.Where(g => g.InScene).ToList())
				foreach (Component c in g.components.ToList())
				{
					Send(c, "Awake");
					Send(c, "OnEnable");
				}
		}

		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			Input.Edges();
			GUI.drawn.Clear();
			List<MonoBehaviour> scripts = Live<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (MonoBehaviour b in scripts.Where(b => !b.started).ToList())
			{
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in scripts) Send(b, "Update");
			foreach (Rigidbody r in Live<Rigidbody>()) r.transform.position = r.transform.position + r.velocity * Time.deltaTime;
			foreach (Animation a in Live<Animation>()) a.Advance(Time.deltaTime);
			foreach (MonoBehaviour b in scripts) Send(b, "LateUpdate");
			foreach (MonoBehaviour b in scripts) Send(b, "OnGUI");
			foreach (Object o in destroyQueue) Remove(o);
			destroyQueue.Clear();
		}

		// Destroys an object, and a GameObject's whole tree with it.
		internal static void Remove(Object o)
		{
			o.destroyed = true;
			if (o is GameObject)
				foreach (GameObject g in ((GameObject)o).Tree().ToList())
				{
					g.destroyed = true;
					objects.Remove(g);
				}
		}

		internal static List<T> Live<T>() where T : Component
		{
			return objects.Where(g => g.InScene).SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToList();
		}

		// Calls the message method of that name, private ones and those of base classes included.
		static void Send(Component c, string message)
		{
			if (!(c is MonoBehaviour)) return;
			string key = c.GetType().FullName + "." + message;
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				for (Type t = c.GetType(); method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[key] = method;
			}
			if (method == null) return;
			try { method.Invoke(c, null); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsEditor, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool quit;
		public static void Quit() { quit = true; }
	}

	public enum KeyCode { None, Space, UpArrow, DownArrow }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		static bool mouseHeldBefore;
		static readonly HashSet<KeyCode> keysHeldBefore = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseDown;

		// What went down since the last frame.
		internal static void Edges()
		{
			mouseDown = mouseHeld && !mouseHeldBefore;
			mouseHeldBefore = mouseHeld;
			keysDown.Clear();
			keysDown.UnionWith(keysHeld.Except(keysHeldBefore));
			keysHeldBefore.Clear();
			keysHeldBefore.UnionWith(keysHeld);
		}

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyDown(string name)
		{
			KeyCode key;
			return Enum.TryParse(name, true, out key) && GetKeyDown(key);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	// A perspective camera with 60 degrees of vertical field of view.
	public class Camera : Behaviour
	{
		static readonly float tanHalfFov = (float)Math.Tan(30.0 * Math.PI / 180.0);
		static float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
			}
		}

		public Ray ScreenPointToRay(Vector3 pixel)
		{
			Vector3 d = new Vector3((2f * pixel.x / Screen.width - 1f) * tanHalfFov * aspect, (2f * pixel.y / Screen.height - 1f) * tanHalfFov, 1f);
			return new Ray(transform.position, transform.rotation * d);
		}

		// x and y from 0 to 1 across the view, z the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			return new Vector3(0.5f + 0.5f * p.x / (p.z * tanHalfFov * aspect), 0.5f + 0.5f * p.y / (p.z * tanHalfFov), p.z);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public float distance;
	}

	// Hit as a box from its transform's world position and scale.
	public class Collider : Component
	{
		internal bool Hit(Vector3 origin, Vector3 direction, out float distance)
		{
			Vector3 size = transform.localScale;
			for (Transform t = transform.parent; t != null; t = t.parent) size = Vector3.Scale(size, t.localScale);
			Vector3 centre = transform.position;
			float near = 0f, far = float.PositiveInfinity;
			float[] o = { origin.x - centre.x, origin.y - centre.y, origin.z - centre.z };
			float[] d = { direction.x, direction.y, direction.z };
			float[] half = { Math.Abs(size.x) / 2f, Math.Abs(size.y) / 2f, Math.Abs(size.z) / 2f };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (Math.Abs(o[i]) > half[i]) near = float.PositiveInfinity;
					continue;
				}
				float a = (-half[i] - o[i]) / d[i], b = (half[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			distance = near;
			return near <= far;
		}
	}

	public class CapsuleCollider : Collider
	{
		public float height = 2f;
		public float radius = 0.5f;
	}

	public static class Physics
	{
		// Nearest first.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			direction = direction.normalized;
			foreach (Collider c in Host.Live<Collider>())
			{
				float d;
				if (c.Hit(origin, direction, out d) && d <= maxDistance)
					hits.Add(new RaycastHit { point = origin + direction * d, collider = c, distance = d });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			RaycastHit[] hits = RaycastAll(ray.origin, ray.direction, float.PositiveInfinity);
			hit = hits.FirstOrDefault();
			return hits.Length > 0;
		}
	}

	// Each frame the engine moves its object by velocity x deltaTime; there are no collisions.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4 }

	// Every clip is a blank placeholder one second long.
	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public WrapMode wrapMode;
		public float speed = 1f;
		public float time;
		public AnimationClip clip = new AnimationClip();
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		// Not a Unity member: the clip that plays, so a run can show it.
		public string playing;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state)) states[name] = state = new AnimationState();
				return state;
			}
		}

		public void Play(string name)
		{
			this[name].time = 0f;
			playing = name;
		}

		public void CrossFade(string name, float fadeLength) { Play(name); }

		internal void Advance(float deltaTime)
		{
			if (playing != null) this[playing].time += deltaTime * this[playing].speed;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;
		// Not a Unity member: the names of the clips played, so a run can show them.
		public readonly List<string> played = new List<string>();

		public void Play()
		{
			isPlaying = enabled && clip != null;
			if (isPlaying) played.Add(clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip oneShot)
		{
			if (enabled && oneShot != null) played.Add(oneShot.name);
		}
	}

	public static class Resources
	{
		// An AudioClip named after a file at that path, of any extension, under Resources beside the program.
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			if (!Directory.Exists(dir) || !Directory.GetFiles(dir).Any(f => Path.GetFileNameWithoutExtension(f) == name)) return null;
			return new AudioClip { name = name };
		}
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public static class GUI
	{
		// Not a Unity member: the buttons and labels drawn this frame.
		public static readonly List<string> drawn = new List<string>();

		// True on the frame the left button goes down inside the rect; GUI y counts down from the top.
		public static bool Button(Rect position, string text)
		{
			drawn.Add("[" + text + "]");
			return Input.mouseDown && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}

	public static class GUILayout
	{
		public static void Space(float pixels) { }
		public static void Label(string text) { GUI.drawn.Add(text); }
	}
}
