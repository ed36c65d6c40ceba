// Stand-in for the Unity engine, which is not on this machine: only the members that src/ calls, and the few
// that the host (example/, tests/) needs to build a scene and run it. A scene is a list of GameObjects;
// Engine.Frame sends Start and Update by name, runs Invoke timers and coroutines, and ends what Destroy
// marked. No physics, rendering, audio or input: the host delivers collisions and picks the frame's length.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object obj)
		{
			return obj is not null && !obj.destroyed;
		}

		public static void Destroy(GameObject obj, float t = 0f)
		{
			double at = Engine.time + t;
			if (!Engine.destroyAt.TryGetValue(obj, out double earlier) || at < earlier)
			{
				Engine.destroyAt[obj] = at;
			}
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Clone(original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name + "(Clone)", parent) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.transform.localPosition = original.transform.localPosition;
			foreach (Component component in original.components.Where(c => c is not Transform))
			{
				copy.components.Add(component.CopyTo(copy));
			}
			for (int i = 0; i < original.transform.childCount; i++)
			{
				Clone(original.transform.GetChild(i).gameObject, copy.transform);
			}
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name, Transform parent = null)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			transform.parent = parent;
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
			// behaviours, which this stub never does.
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// The component is only created and listed; Unity calls Awake, and OnEnable on an
			// active object, as AddComponent returns, while here nothing runs before Start in the
			// next frame.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public static GameObject FindWithTag(string tag)
		{
			// Here an unknown tag gives null. Unity throws for a tag that is not defined in the
			// project.
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			if (copy is MonoBehaviour behaviour)
			{
				behaviour.started = false;
			}
			return copy;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		// Setting the parent keeps the world position, as the engine does.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			// World position here is the sum of local offsets up the parent chain, ignoring
			// rotation and scale, which Unity applies when a parent is rotated or scaled.
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			// An index out of range throws ArgumentOutOfRangeException from the list. Unity throws
			// its own out-of-bounds exception.
			return children[index];
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Engine.time + time));
		}

		// Runs the routine up to its first yield at once, as the engine does.
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(new Engine.Routine { owner = this, body = routine });
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		internal void Send(string message, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				method?.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				// The engine logs a script's exception and goes on with the frame.
				Debug.Log(e.InnerException);
			}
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

		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public static class Mathf
	{
		public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class PlayerPrefs
	{
		// Kept in memory for the run; the host reads and clears it.
		public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();

		public static bool HasKey(string key) => saved.ContainsKey(key);
		public static int GetInt(string key) => saved.TryGetValue(key, out object value) && value is int number ? number : 0;
		public static void SetInt(string key, int value) => saved[key] = value;
		public static string GetString(string key) => saved.TryGetValue(key, out object value) && value is string text ? text : "";
		public static void SetString(string key, string value) => saved[key] = value;
	}

	public static class Application
	{
		public static void LoadLevel(int index)
		{
			Engine.loading = index;
		}
	}

	public class AsyncOperation
	{
		readonly int scene;
		public bool allowSceneActivation = true;
		public float progress { get; private set; }
		public bool isDone { get; private set; }

		internal AsyncOperation(int scene)
		{
			this.scene = scene;
		}

		// Progress climbs a tenth a frame and holds at 0.9 until activation is allowed.
		internal void Advance()
		{
			if (allowSceneActivation)
			{
				Engine.loading = scene;
				progress = 1f;
				isDone = true;
			}
			else
			{
				progress = Math.Min(0.9f, progress + 0.1f);
			}
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public enum RigidbodyConstraints { None }

	public enum ForceMode { Impulse }

	// Keeps what it is given; nothing moves it.
	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			angularVelocity = angularVelocity + torque;
		}
	}

	public class AudioSource : Component
	{
	}

	public class AudioClip : Object
	{
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Transform transform { get; }
		public ContactPoint[] contacts { get; }

		public Collision(Transform other, Vector3 point)
		{
			transform = other;
			contacts = new[] { new ContactPoint { point = point } };
		}
	}

	// The host's side of the engine: the loaded scene, the scenes registered by build index, and the frame.
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		public static int scene = -1;
		internal static int? loading;
		internal static double time;
		static int frame;
		internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static readonly Dictionary<GameObject, double> destroyAt = new Dictionary<GameObject, double>();
		internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double resume;
		}

		public static void Frame(float seconds)
		{
			if (loading is int index)
			{
				Load(index);
			}
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;

			List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
			{
				behaviour.started = true;
				behaviour.Send("Start");
			}
			foreach (MonoBehaviour behaviour in live.Where(b => b && b.enabled && b.gameObject.activeInHierarchy))
			{
				behaviour.Send("Update");
			}

			foreach (var invoke in invokes.Where(i => i.at <= time).ToList())
			{
				invokes.Remove(invoke);
				if (invoke.owner)
				{
					invoke.owner.Send(invoke.method);
				}
			}

			foreach (Routine routine in routines.Where(r => r.frame < frame && r.resume <= time).ToList())
			{
				Resume(routine);
			}

			foreach (GameObject obj in destroyAt.Where(d => d.Value <= time).Select(d => d.Key).ToList())
			{
				destroyAt.Remove(obj);
				End(obj);
			}

			foreach (AsyncOperation operation in operations.ToList())
			{
				operation.Advance();
			}
			operations.RemoveAll(o => o.isDone);
		}

		// Delivers a collision to both sides, the moving one first.
		public static void Collide(GameObject moving, GameObject other, Vector3 point)
		{
			foreach (MonoBehaviour behaviour in moving.GetComponents<MonoBehaviour>())
			{
				behaviour.Send("OnCollisionEnter", new Collision(other.transform, point));
			}
			foreach (MonoBehaviour behaviour in other.GetComponents<MonoBehaviour>())
			{
				behaviour.Send("OnCollisionEnter", new Collision(moving.transform, point));
			}
		}

		internal static void Resume(Routine routine)
		{
			routines.Remove(routine);
			if (!routine.owner || !routine.body.MoveNext())
			{
				return;
			}
			routine.frame = frame;
			routine.resume = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : time;
			routines.Add(routine);
		}

		static void Load(int index)
		{
			loading = null;
			foreach (GameObject obj in objects.ToList())
			{
				End(obj);
			}
			invokes.Clear();
			routines.Clear();
			destroyAt.Clear();
			operations.Clear();
			scene = index;
			scenes[index]();
		}

		static void End(GameObject obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			for (int i = obj.transform.childCount - 1; i >= 0; i--)
			{
				End(obj.transform.GetChild(i).gameObject);
			}
			obj.transform.parent = null;
			objects.Remove(obj);
			obj.destroyed = true;
			foreach (Component component in obj.components)
			{
				component.destroyed = true;
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			AsyncOperation operation = new AsyncOperation(sceneBuildIndex);
			Engine.operations.Add(operation);
			return operation;
		}
	}
}
