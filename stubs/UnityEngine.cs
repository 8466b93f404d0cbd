// Stand-in for the Unity engine (UnityEngine), which is not here: only the members the game's
// scripts call, and Engine, the player loop that example/ drives in Unity's place. Nothing is drawn,
// there are no physics, and sound goes to a stand-in audio device that prints what it plays.
using System.Reflection;

namespace UnityEngine.UI { }

namespace UnityEngine
{
	/// <summary>
	/// The scene and the player loop: fixed frames of 0.02 s, each running Start for new behaviours,
	/// FixedUpdate, the host's input, Update, due Invokes, then pending destroys.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		static int frames;
		static bool loaded;
		internal static List<GameObject> objects = new();
		static List<(MonoBehaviour target, string method, double due)> invokes = new();
		static List<Object> destroys = new();

		internal static double time => frames * (double)FrameTime;

		/// <summary>Empties the scene and the prefs; a prefs file, where given, is read and kept.</summary>
		public static void Reset(string prefsFile)
		{
			frames = 0;
			loaded = false;
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			PlayerPrefs.Open(prefsFile);
		}

		/// <summary>Takes an object and its children out of the scene, to be cloned by Instantiate.</summary>
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (var child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		/// <summary>Loads the built scene: Awake and OnEnable for what is active.</summary>
		public static void Load()
		{
			loaded = true;
			foreach (var go in objects.Where(o => o.transform.parent == null).ToList()) Enable(go);
		}

		public static void Play(float seconds)
		{
			for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--) Frame();
		}

		public static void Frame(Action input = null)
		{
			frames++;
			Each(b => { if (!b.started) { b.started = true; Call(b, "Start"); } });
			Each(b => Call(b, "FixedUpdate"));
			input?.Invoke();
			Each(b => Call(b, "Update"));
			foreach (var invoke in invokes.Where(i => i.due <= time + 1e-4).OrderBy(i => i.due).ToList())
			{
				invokes.Remove(invoke);
				if (Runs(invoke.target)) Call(invoke.target, invoke.method);
			}
			foreach (var o in destroys.ToList()) Kill(o);
			destroys.Clear();
		}

		static bool Runs(MonoBehaviour b) => b.live && b.enabled && !b.destroyed;

		static void Each(Action<MonoBehaviour> call)
		{
			foreach (var b in objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList())
				if (Runs(b)) call(b);
		}

		/// <summary>
		/// Calls the named method without parameters, private ones too, where it has one. As in Unity,
		/// an exception is logged and the game goes on.
		/// </summary>
		internal static void Call(MonoBehaviour b, string method)
		{
			try
			{
				b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}

		internal static void Invoke(MonoBehaviour b, string method, float delay) => invokes.Add((b, method, time + delay));

		internal static void Destroy(Object o) => destroys.Add(o);

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			o.destroyed = true;
			if (o is GameObject go)
			{
				objects.Remove(go);
				foreach (var c in go.components) c.destroyed = true;
				foreach (var child in go.transform.children) Kill(child.gameObject);
			}
			else if (o is Component c) c.gameObject.components.Remove(c);
		}

		/// <summary>Awake (the first time) and OnEnable for what has just become active in the hierarchy.</summary>
		internal static void Enable(GameObject go)
		{
			if (!loaded || !go.activeInHierarchy) return;
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (b.live || b.destroyed) continue;
				if (!b.awake) { b.awake = true; Call(b, "Awake"); }
				b.live = true;
				if (b.enabled) Call(b, "OnEnable");
			}
			foreach (var child in go.transform.children.ToList()) Enable(child.gameObject);
		}

		internal static void Disable(GameObject go)
		{
			foreach (var b in go.components.OfType<MonoBehaviour>()) b.live = false;
			foreach (var child in go.transform.children) Disable(child.gameObject);
		}

		internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { activeSelf = source.activeSelf };
			go.transform.position = source.transform.position;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (var c in source.components)
				if (c is not Transform) go.components.Add((Component)(map[c] = c.Copy(go)));
			foreach (var child in source.transform.children)
				Clone(child.gameObject, map).transform.parent = go.transform;
			return go;
		}

		/// <summary>Points the clone's links into the original hierarchy at their clones.</summary>
		internal static void Relink(Component c, Dictionary<Object, Object> map)
		{
			for (var type = c.GetType(); type != typeof(Object); type = type.BaseType)
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.GetValue(c) is Object o && map.TryGetValue(o, out var clone)) f.SetValue(c, clone);
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		/// <summary>As in Unity, a destroyed object equals null.</summary>
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			var clone = Engine.Clone((GameObject)original, map);
			foreach (var c in map.Values.OfType<Component>()) Engine.Relink(c, map);
			clone.transform.position = position;
			Engine.Enable(clone);
			return clone;
		}

		/// <summary>Takes effect at the end of the current frame.</summary>
		public static void Destroy(Object obj) => Engine.Destroy(obj);

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var go in Engine.objects)
				foreach (var c in go.components)
					if (c is T found && go.activeInHierarchy) return found;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new();
		public Transform transform;
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Renderer renderer => GetComponent<Renderer>();

		/// <summary>The first object of that name that is active in the hierarchy.</summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) Engine.Enable(this);
			if (was && !activeInHierarchy) Engine.Disable(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour) Engine.Enable(this);
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		/// <summary>Calls the method on each behaviour of the object; of overloads, the one without parameters.</summary>
		public void SendMessage(string methodName)
		{
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awake, live, started;

		public Transform transform => gameObject.transform;
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

		internal Component Copy(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			c.awake = c.live = c.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the named method after that much game time, unless the object is gone or inactive.</summary>
		public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
	}

	/// <summary>Position and localPosition are one value: nothing here needs parent transforms.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new();
		Transform parentTransform;

		public Vector3 localPosition { get => position; set => position = value; }
		public Transform parent
		{
			get => parentTransform;
			set { parentTransform = value; value.children.Add(this); }
		}
	}

	public class Collider : Behaviour { }
	public class Renderer : Behaviour { }

	public class ParticleSystem : Component
	{
		public Color32 startColor;
	}

	public class AudioClip : Object { }

	/// <summary>A stand-in audio device: it prints what it plays.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		bool muted;

		public bool mute
		{
			get => muted;
			set { muted = value; Debug.Log("♪ " + clip.name + (value ? " muted" : " unmuted")); }
		}
		public void Play() => Debug.Log("♪ " + clip.name + " playing");
		public void PlayOneShot(AudioClip sound) => Debug.Log("♪ " + sound.name);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new(0, 0, 0);
		public static Vector3 one => new(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion
	{
		public static Quaternion identity => new();
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class HideInInspector : Attribute { }

	public static class Random
	{
		static System.Random random = new();
		/// <summary>From min up to max, never max.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>Ints and strings by key; the example keeps them in a key=value text file.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new();
		static string file;

		internal static void Open(string path)
		{
			values.Clear();
			file = path;
			if (path != null && File.Exists(path))
				foreach (var pair in File.ReadAllLines(path).Select(line => line.Split('=', 2)).Where(pair => pair.Length == 2))
					values[pair[0]] = pair[1];
		}

		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
		public static void SetInt(string key, int value) => SetString(key, value.ToString());
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v : defaultValue;

		public static void SetString(string key, string value)
		{
			values[key] = value;
			if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}
}
