// Stand-in for the Unity engine: the members of UnityEngine that the game's scripts and the start call,
// each doing its work in the plainest way. Nothing is rendered: what would be seen or heard is printed.
// Engine, at the end, is the host's side: scenes by level number, frames, input and reset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be copied here, and a component argument throws an invalid
			// cast. Unity instead copies the component's whole GameObject and returns the matching
			// component of the copy.
			return Engine.Copy((GameObject)original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Copy((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Marked now, so that it runs and touches no more; removed at the end of the frame.
		public static void Destroy(Object obj)
		{
			GameObject gameObject = obj as GameObject;
			if(gameObject == null)
			{
				obj.destroyed = true;
				return;
			}
			foreach(GameObject part in gameObject.Tree())
			{
				part.destroyed = true;
				part.components.ForEach(c => c.destroyed = true);
			}
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject)obj).lasting = true;
		}

		internal Object Clone()
		{
			return (Object)MemberwiseClone();
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool lasting;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value)
		{
			// In Unity, activating an object also runs Awake on scripts that have not woken yet.
			// Here only scripts that are already awake get OnEnable or OnDisable, and the rest
			// wait for the next Engine.Frame.
			MonoBehaviour[] scripts = Tree().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.awoken).ToArray();
			bool[] was = scripts.Select(s => s.gameObject.activeInHierarchy).ToArray();
			active = value;
			for(int i=0;i<scripts.Length;i++)
			{
				if(was[i] != scripts[i].gameObject.activeInHierarchy)
				{
					scripts[i].Call(was[i] ? "OnDisable" : "OnEnable");
				}
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Unity runs Awake and OnEnable inside AddComponent when the object is active. Here
			// they wait for the next Engine.Frame.
			T component = new T { gameObject = this };
			components.Add(component);
			Engine.components.Add(component);
			return component;
		}

		// Calls the method on each script of this object that has it. As in Unity, the value is not
		// converted: a parameter of another type is an error.
		public void SendMessage(string methodName, object value = null)
		{
			foreach(MonoBehaviour script in Scripts())
			{
				MethodInfo method = script.GetType().GetMethod(methodName, Engine.Methods);
				// Unity's default SendMessage logs an error when no script on the object has the
				// method. Here such an object is passed over silently.
				if(method == null) continue;
				ParameterInfo[] parameters = method.GetParameters();
				if(parameters.Length == 0)
				{
					method.Invoke(script, null);
				}
				else if(parameters[0].ParameterType.IsInstanceOfType(value))
				{
					method.Invoke(script, new[] { value });
				}
				else
				{
					Console.WriteLine("error: " + methodName + " of " + script.GetType().Name + " takes " + parameters[0].ParameterType.Name + ", not " + value?.GetType().Name);
				}
			}
		}

		internal MonoBehaviour[] Scripts()
		{
			return components.OfType<MonoBehaviour>().Where(s => !s.destroyed).ToArray();
		}

		internal IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.collider; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		internal void Call(string method, params object[] args)
		{
			GetType().GetMethod(method, Engine.Methods)?.Invoke(this, args);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			// Parent rotation and scale are ignored, and the world position is just the sum of
			// local positions. Unity also rotates and scales by each parent.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>
		/// The rotation is only the local one and is not combined with the parents' as it is in
		/// Unity.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 size;

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		internal bool Holds(Vector3 point, Vector3 margin)
		{
			Vector3 centre = transform.position;
			return Math.Abs(point.x - centre.x) * 2 <= size.x + margin.x && Math.Abs(point.y - centre.y) * 2 <= size.y + margin.y;
		}
	}

	public class SpriteRenderer : Component
	{
		public Color color;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;

		public void Play()
		{
			Console.WriteLine("bgm " + clip.name);
		}

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("se " + clip.name);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0,0,0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x,y,z)); }
		public static Quaternion Euler(Vector3 angles) { return new Quaternion { eulerAngles = angles }; }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public enum KeyCode { RightArrow }

	public enum SystemLanguage { English, Japanese }

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Random
	{
		/// <summary>
		/// Unity seeds its generator differently at each start. Here every run starts from seed 0
		/// until a seed is set.
		/// </summary>
		static System.Random random = new System.Random(0);

		public static int seed { set { random = new System.Random(value); } }

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.up; }
		public static bool GetKeyDown(KeyCode key) { return Engine.key == key; }
	}

	// Orthographic, 640 x 960 pixels, 32 pixels a world unit, the screen centre at world (0, 0).
	public class Camera
	{
		public static Camera main = new Camera();

		public Ray ScreenPointToRay(Vector3 point)
		{
			return new Ray { origin = new Vector3((point.x - 320) / 32, (point.y - 480) / 32, -10) };
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			return new Vector3(point.x * 32 + 320, point.y * 32 + 480, point.z + 10);
		}
	}

	public static class Physics
	{
		// The enabled collider whose box holds the ray, nearest the camera (smallest z).
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			Collider nearest = Engine.components.OfType<Collider>().Where(c => c.Live && c.Holds(ray.origin, Vector3.zero)).OrderBy(c => c.transform.position.z).FirstOrDefault();
			hit = new RaycastHit { transform = nearest?.transform };
			return nearest != null;
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string persistentDataPath = Path.GetFullPath("data");

		public static SystemLanguage systemLanguage
		{
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English; }
		}

		public static void LoadLevel(int level)
		{
			Engine.pendingLevel = level;
		}

		// Taken at the end of the frame. No renderer: the screenshot is an empty placeholder file.
		public static void CaptureScreenshot(string file)
		{
			Engine.screenshot = Path.Combine(persistentDataPath, file);
		}
	}

	public static class PlayerPrefs
	{
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Read()
		{
			return File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value;
			return Read().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value.ToString();
			Directory.CreateDirectory(Application.persistentDataPath);
			// Unity keeps preferences in memory and writes them to disk on quit or on
			// PlayerPrefs.Save. Here every SetInt rewrites the file at once.
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	// Stand-in for the platform's sign-in and leaderboards: it always signs in and keeps each board's best.
	public static class Social
	{
		public static LocalUser localUser = new LocalUser();
		internal static SortedDictionary<string, long> boards = new SortedDictionary<string, long>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			boards[board] = boards.TryGetValue(board, out best) ? Math.Max(best, score) : score;
			Console.WriteLine("score " + score + " reported to " + board);
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			if(boards.Count == 0) Console.WriteLine("leaderboard empty");
			foreach(KeyValuePair<string, long> board in boards)
			{
				Console.WriteLine("leaderboard " + board.Key + ": " + board.Value);
			}
		}
	}

	public class LocalUser
	{
		public void Authenticate(Action<bool> callback)
		{
			Console.WriteLine("signed in");
			callback(true);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// The host's side, no Unity API: scenes by level number, one frame at a time, input for the next
	// frame, and a reset.
	public static class Engine
	{
		internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static List<Component> components = new List<Component>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static int? pendingLevel;
		internal static string screenshot;
		internal static bool down;
		internal static bool up;
		internal static KeyCode? key;
		internal static Vector3 mouse;

		public static void Reset()
		{
			scenes.Clear();
			objects.Clear();
			components.Clear();
			touching.Clear();
			Social.boards.Clear();
			pendingLevel = null;
			screenshot = null;
			down = up = false;
			key = null;
			Random.seed = 0;
		}

		public static void Press(Vector3 point)
		{
			down = true;
			mouse = point;
		}

		public static void Release(Vector3 point)
		{
			up = true;
			mouse = point;
		}

		public static void Strike(KeyCode code)
		{
			key = code;
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			foreach(MonoBehaviour script in Scripts().Where(s => !s.awoken))
			{
				script.awoken = true;
				script.Call("Awake");
				script.Call("OnEnable");
			}
			foreach(MonoBehaviour script in Scripts().Where(s => s.awoken && !s.started))
			{
				script.started = true;
				script.Call("Start");
			}
			foreach(MonoBehaviour script in Scripts().Where(s => s.started))
			{
				script.Call("Update");
			}
			// Unity delivers trigger messages in the physics step before Update. Here they come
			// after every script's Update in the same frame.
			Triggers();
			Sweep();
			if(screenshot != null)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(screenshot));
				File.WriteAllBytes(screenshot, new byte[0]);
				Console.WriteLine("screenshot " + screenshot);
				screenshot = null;
			}
			if(pendingLevel != null) Load(pendingLevel.Value);
			down = up = false;
			key = null;
		}

		static void Load(int level)
		{
			pendingLevel = null;
			foreach(GameObject obj in objects.Where(o => o.transform.parent == null && !o.lasting).ToArray())
			{
				Object.Destroy(obj);
			}
			Sweep();
			Application.loadedLevel = level;
			Console.WriteLine("level " + level + " loaded");
			Action build;
			if(scenes.TryGetValue(level, out build)) build();
		}

		// The scripts on active objects, checked as each is reached, so that one turned off or
		// destroyed earlier in the frame is passed over.
		static IEnumerable<MonoBehaviour> Scripts()
		{
			return components.OfType<MonoBehaviour>().ToArray().Where(s => !s.destroyed && s.gameObject.activeInHierarchy);
		}

		// Enter for each pair of live colliders whose boxes newly overlap in x and y, exit for a live
		// pair that stops; a pair with a collider that is no longer live is dropped without an exit.
		static void Triggers()
		{
			Collider[] live = components.OfType<Collider>().Where(c => c.Live).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for(int i=0;i<live.Length;i++)
			{
				for(int j=i+1;j<live.Length;j++)
				{
					if(live[i].Holds(live[j].transform.position, live[j].size))
					{
						now.Add((live[i], live[j]));
					}
				}
			}
			foreach((Collider, Collider) pair in now.Where(p => !touching.Contains(p)).ToArray())
			{
				Tell(pair, "OnTriggerEnter");
			}
			foreach((Collider, Collider) pair in touching.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live).ToArray())
			{
				Tell(pair, "OnTriggerExit");
			}
			touching = now;
		}

		static void Tell((Collider, Collider) pair, string method)
		{
			Tell(pair.Item1, pair.Item2, method);
			Tell(pair.Item2, pair.Item1, method);
		}

		static void Tell(Collider self, Collider other, string method)
		{
			foreach(MonoBehaviour script in self.gameObject.Scripts())
			{
				script.Call(method, other);
			}
		}

		static void Sweep()
		{
			foreach(Component component in components.Where(c => c.destroyed))
			{
				component.gameObject.components.Remove(component);
			}
			foreach(GameObject obj in objects.Where(o => o.destroyed))
			{
				obj.transform.parent?.children.Remove(obj.transform);
			}
			components.RemoveAll(c => c.destroyed);
			objects.RemoveAll(o => o.destroyed);
		}

		// A deep copy: the root is active and named "(Clone)", and fields of the copy's components that
		// point into the original's hierarchy point at their counterparts in the copy.
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			// In Unity, a copy keeps the original's active state, so a copy of an inactive object
			// stays inactive. Here the root copy is always made active.
			copy.active = true;
			copy.name = original.name + "(Clone)";
			foreach(Component component in map.Values.OfType<Component>())
			{
				for(Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
				{
					foreach(FieldInfo field in type.GetFields(Methods | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(component);
						Object target;
						if(value is Object && map.TryGetValue((Object)value, out target))
						{
							field.SetValue(component, target);
						}
						else if(value is Object[])
						{
							Object[] array = (Object[])((Object[])value).Clone();
							for(int i=0;i<array.Length;i++)
							{
								if(array[i] != null && map.TryGetValue(array[i], out target)) array[i] = target;
							}
							field.SetValue(component, array);
						}
					}
				}
			}
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { active = original.active };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach(Component component in original.components.Where(c => !(c is Transform)))
			{
				Component part = (Component)component.Clone();
				part.gameObject = copy;
				if(part is MonoBehaviour)
				{
					((MonoBehaviour)part).awoken = ((MonoBehaviour)part).started = false;
				}
				copy.components.Add(part);
				components.Add(part);
				map[component] = part;
			}
			foreach(Transform child in original.transform.children)
			{
				CopyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}
	}
}
