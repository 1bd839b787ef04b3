// Stand-in for the Unity engine, not Unity itself: what its player does for the scripts (waking
// components, the frame loop, plain physics, loading scenes and resources), driven by a host that
// registers the scenes and prefabs it builds in code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<string, Func<GameObject>> scenes = new Dictionary<string, Func<GameObject>>();
		public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static List<Component> building;

		public static int frame;
		public static bool quit;

		// Builds a scene or prefab; its components wake once all their fields are set.
		public static GameObject Build(Func<GameObject> build)
		{
			List<Component> outer = building;
			building = new List<Component>();
			GameObject root = build();
			List<Component> built = building;
			building = outer;
			foreach(Component c in built)
			{
				if(c != null && c.gameObject.active)
				{
					Enable(c);
				}
			}
			return root;
		}

		internal static void Added(Component c)
		{
			components.Add(c);
			if(building != null)
			{
				building.Add(c);
			}
			else if(c.gameObject.active)
			{
				Enable(c);
			}
		}

		internal static void Enable(Component c)
		{
			if(!c.awake)
			{
				c.awake = true;
				c.awakeFrame = frame;
				Send(c, "Awake");
			}
			Send(c, "OnEnable");
		}

		// Calls a script's method by name, public or not; an exception is logged, as Unity does.
		internal static void Send(Component c, string method, object arg = null)
		{
			MethodInfo m = c is MonoBehaviour ? c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
			try
			{
				if(m != null)
				{
					m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
				}
			}
			catch(TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		// Components alive and on an active object when the loop reaches them.
		static IEnumerable<T> Live<T>() where T : Component
		{
			foreach(T c in components.OfType<T>().ToArray())
			{
				if(c != null && c.gameObject.active)
				{
					yield return c;
				}
			}
		}

		public static void Frame()
		{
			frame++;
			foreach(Component c in Live<Component>())
			{
				if(c.awake && !c.started && frame > c.awakeFrame)
				{
					c.started = true;
					Send(c, "Start");
				}
			}
			foreach(Component c in Live<Component>())
			{
				if(c.started)
				{
					Send(c, "FixedUpdate");
				}
			}
			Step();
			foreach(Component c in Live<Component>())
			{
				if(c.started)
				{
					Send(c, "Update");
				}
			}
			foreach(MonoBehaviour m in Live<MonoBehaviour>())
			{
				foreach(Routine r in m.routines.ToArray())
				{
					if(m != null && m.routines.Contains(r) && r.Ready && !r.Step())
					{
						m.routines.Remove(r);
					}
				}
			}
			Input.keys.Clear();
		}

		// Plain physics: gravity, velocity, forces and triggers; a body that meets a solid box is set on
		// its top, the only collision response.
		static void Step()
		{
			float dt = Time.smoothDeltaTime;
			foreach(Rigidbody body in Live<Rigidbody>())
			{
				body.velocity += (new Vector3(0, -9.81f, 0) + body.force * (1 / body.mass)) * dt;
				body.force = Vector3.zero;
				body.transform.localPosition += body.velocity * dt;
				foreach(Collider collider in Live<Collider>())
				{
					if(collider.gameObject == body.gameObject)
					{
						continue;
					}
					if(!Overlap(body.transform, collider.transform))
					{
						body.touching.Remove(collider);
						continue;
					}
					if(!collider.isTrigger)
					{
						Vector3 top = body.transform.position;
						top.y = collider.transform.position.y + (collider.transform.localScale.y + body.transform.localScale.y) * 0.5f;
						body.transform.position = top;
						body.velocity.y = Math.Max(body.velocity.y, 0);
						continue;
					}
					string message = body.touching.Add(collider) ? "OnTriggerEnter" : "OnTriggerStay";
					foreach(Component c in body.gameObject.components.ToArray())
					{
						Send(c, message, collider);
					}
				}
			}
		}

		// Each object is a box around its position, its scale wide.
		static bool Overlap(Transform a, Transform b)
		{
			Vector3 d = a.position - b.position;
			Vector3 size = (a.localScale + b.localScale) * 0.5f;
			return Math.Abs(d.x) < size.x && Math.Abs(d.y) < size.y && Math.Abs(d.z) < size.z;
		}

		// Empties the world, for a new run in the same process.
		public static void Reset()
		{
			components.ForEach(c => c.destroyed = true);
			objects.ForEach(o => o.destroyed = true);
			components.Clear();
			objects.Clear();
			scenes.Clear();
			prefabs.Clear();
			Input.keys.Clear();
			Input.axes.Clear();
			Input.joysticks = new string[0];
			frame = 0;
			quit = false;
		}
	}

	public static class Time
	{
		public static float smoothDeltaTime = 0.02f; // One frame's time, fixed.
		public static float time { get { return Engine.frame * smoothDeltaTime; } }
	}

	// The host sets what is pressed this frame, the axes held and the pads connected.
	public static class Input
	{
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static string[] joysticks = new string[0];

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static string[] GetJoystickNames()
		{
			return joysticks;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Application
	{
		public static void LoadLevelAdditive(string name)
		{
			Func<GameObject> build;
			if(Engine.scenes.TryGetValue(name, out build))
			{
				Engine.Build(build);
			}
			else
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded: it is not registered.");
			}
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	// Registered prefabs, else the files of the Resources folder beside the program.
	public static class Resources
	{
		public static Object Load(string path)
		{
			Func<GameObject> build;
			if(Engine.prefabs.TryGetValue(path, out build))
			{
				return new Prefab { build = build };
			}
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, name + ".*").FirstOrDefault() : null;
			if(file == null)
			{
				return null;
			}
			if(Path.GetExtension(file) == ".wav")
			{
				return new AudioClip { name = name };
			}
			return new TextAsset { name = name, text = File.ReadAllText(file) };
		}
	}
}
