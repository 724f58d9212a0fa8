// Stand-in for the Unity engine (UnityEngine and UnityEngine.SceneManagement), not Unity itself: the
// members the game's scripts call, doing their work in memory, and Engine, the host's frame loop.
// There is no renderer: a sprite is a placeholder and a rotation is kept as its Euler angles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's part, not a Unity API: runs the frames of the active scene.
	/// </summary>
	public static class Engine
	{
		/// <summary>The frame time Run uses; a power of two, so that waits add up exactly.</summary>
		public const float Step = 1f / 64;

		internal static double now;
		internal static int frame;

		/// <summary>
		/// One frame: Start of every active behaviour not started yet, then Update of every started and
		/// enabled one, then the coroutines that are due.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			now += deltaTime;
			frame++;
			foreach (MonoBehaviour behaviour in Live())
			{
				if (behaviour.enabled && !behaviour.started)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (MonoBehaviour behaviour in Live())
			{
				if (behaviour.enabled && behaviour.started)
				{
					behaviour.Call("Update");
				}
			}
			foreach (MonoBehaviour behaviour in Live())
			{
				behaviour.Resume();
			}
		}

		/// <summary>Runs frames of Step until that much engine time has passed.</summary>
		public static void Run(float seconds)
		{
			for (float passed = 0; passed < seconds; passed += Step)
			{
				Frame(Step);
			}
		}

		// The behaviours of the objects that are still in the scene and active when their turn comes.
		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in GameObject.scene.ToArray())
			{
				foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (!go.removed && go.activeInHierarchy)
					{
						yield return behaviour;
					}
				}
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public class Object
	{
		/// <summary>A copy of the object with its children and each component's fields.</summary>
		public static GameObject Instantiate(GameObject original)
		{
			GameObject copy = original.Copy();
			copy.SetActive(original.activeSelf);
			return copy;
		}

		/// <summary>Takes the object, with its children, out of the scene.</summary>
		public static void Destroy(GameObject obj)
		{
			obj.SetActive(false);
			obj.transform.parent = null;
			GameObject.scene.Remove(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool removed;

		public string name;
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			scene.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
			{
				return;
			}
			activeSelf = value;
			if (value)
			{
				Awaken();
			}
			else
			{
				StopCoroutines();
			}
		}

		/// <summary>Awake runs at once on an object active in the hierarchy, else when it becomes so.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (activeInHierarchy)
			{
				(component as MonoBehaviour)?.Awaken();
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in components.ToArray())
			{
				component.GetType().GetMethod(methodName, MonoBehaviour.Methods)?.Invoke(component, new[] { value });
			}
		}

		public static GameObject Find(string name)
		{
			return scene.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return scene.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		// Runs the pending Awake of this object and of its children, where they are active in the hierarchy.
		void Awaken()
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				behaviour.Awaken();
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Awaken();
			}
		}

		void StopCoroutines()
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
			{
				behaviour.StopAllCoroutines();
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.StopCoroutines();
			}
		}

		// An inactive copy of this object and its children; the children keep their own active state.
		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name) { tag = tag, activeSelf = false };
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components)
			{
				copy.components.Add(component.CopyTo(copy));
			}
			foreach (Transform child in transform.children)
			{
				GameObject childCopy = child.gameObject.Copy();
				childCopy.transform.parent = copy.transform;
				childCopy.activeSelf = child.gameObject.activeSelf;
			}
			return copy;
		}

		// A scene load removes every object of the scene before it.
		internal static void Unload()
		{
			foreach (GameObject go in scene)
			{
				go.removed = true;
				go.StopCoroutines();
			}
			scene.Clear();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		/// <summary>The parent's position plus the local one; nothing is scaled or turned.</summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		/// <summary>A direct child, active or not.</summary>
		public Transform Find(string name)
		{
			return children.FirstOrDefault(child => child.gameObject.name == name);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class MonoBehaviour : Component
	{
		internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public bool enabled = true;
		internal bool started;
		bool awoken;
		List<Routine> routines = new List<Routine>();

		sealed class Routine
		{
			public IEnumerator body;
			public double due;
			public int frame;
			public bool stopped;
		}

		/// <summary>Runs the routine to its first yield at once; nothing starts on an inactive object.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				return;
			}
			Routine entry = new Routine { body = routine };
			routines.Add(entry);
			Step(entry);
		}

		public void StopAllCoroutines()
		{
			foreach (Routine routine in routines)
			{
				routine.stopped = true;
			}
			routines.Clear();
		}

		internal void Awaken()
		{
			if (!awoken)
			{
				awoken = true;
				Call("Awake");
			}
		}

		internal void Call(string method)
		{
			GetType().GetMethod(method, Methods, null, Type.EmptyTypes, null)?.Invoke(this, null);
		}

		// Resumes the routines due: "yield return null" in the next frame, a WaitForSeconds once its time has passed.
		internal void Resume()
		{
			foreach (Routine routine in routines.ToArray())
			{
				if (!routine.stopped && Engine.frame > routine.frame && Engine.now >= routine.due)
				{
					Step(routine);
				}
			}
		}

		void Step(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			routine.frame = Engine.frame;
			routine.due = Engine.now + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0f);
		}

		internal override Component CopyTo(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
			copy.awoken = false;
			copy.started = false;
			copy.routines = new List<Routine>();
			return copy;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator *(Vector2 a, float d)
		{
			return new Vector2(a.x * d, a.y * d);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0}, {1})", x, y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	/// <summary>A rotation, kept as its Euler angles.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>An art placeholder: the scenes' images are not in the repository.</summary>
	public class Sprite : Object
	{
	}

	public class AudioSource : Component
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 size;
		public bool enabled = true;
	}

	/// <summary>The host's pointer, set by whoever drives the game.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	/// <summary>Saved in PlayerPrefs.txt in the working folder, so that a later start sees what an earlier one saved.</summary>
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, string> saved;

		static Dictionary<string, string> Saved
		{
			get
			{
				return saved ??= File.Exists(path)
					? File.ReadAllLines(path).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
					: new Dictionary<string, string>();
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			return Saved.TryGetValue(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			return Saved.TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void DeleteAll()
		{
			Saved.Clear();
			File.Delete(path);
		}

		static void Set(string key, string value)
		{
			Saved[key] = value;
			File.WriteAllLines(path, Saved.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		/// <summary>There is no browser here, so the URL is printed.</summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	/// <summary>The scenes themselves are not in the repository: loading one only names it and clears the one before.</summary>
	public static class SceneManager
	{
		static Scene active;

		public static void LoadScene(string sceneName)
		{
			active = new Scene { name = sceneName };
			GameObject.Unload();
		}

		public static Scene GetActiveScene()
		{
			return active;
		}
	}
}
