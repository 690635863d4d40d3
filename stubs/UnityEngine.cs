// Stand-in for the Unity engine (not Unity itself): the objects, messages, frames, coroutines,
// invokes, time and level loading that the game's scripts call, and the call that runs the scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object FindObjectOfType(System.Type type)
		{
			// Components of inactive objects are found too in this stub, unlike Unity, which skips
			// inactive objects.
			return Engine.objects.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActive(bool value)
		{
			// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
			// behaviours.
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			// Awake runs at once even on an inactive object in this stub; Unity waits until the
			// object is first active.
			component.Send("Awake", null);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A message no component handles is dropped silently, while Unity's default logs an
			// error for it.
			foreach (Component component in components.ToList())
				component.Send(methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		// A message reaches private methods too; one written without the parameter gets none.
		internal bool Send(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			return true;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Start(this, routine, null);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.Start(this, Repeat(methodName, time, repeatRate), methodName);
		}

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Send(methodName, null);
				yield return new WaitForSeconds(repeatRate);
			}
		}

		public void CancelInvoke(string methodName)
		{
			Engine.routines.RemoveAll(r => r.owner == this && r.invoke == methodName);
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time;
	}

	// The engine's own part: the scene's objects, its running coroutines and invokes, its frames.
	public static class Engine
	{
		public class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string invoke;
			public float resumeAt;
		}

		public const float step = 0.02f;
		public static List<GameObject> objects = new List<GameObject>();
		// Each resumes in the frame nearest its time, so that repeated waits don't drift.
		public static List<Routine> routines = new List<Routine>();
		// Counts the scenes loaded, so that a frame stops at a level load.
		public static int scene;

		internal static void Start(MonoBehaviour owner, IEnumerator routine, string invoke)
		{
			Routine started = new Routine { owner = owner, routine = routine, invoke = invoke };
			routines.Add(started);
			Resume(started);
		}

		static void Resume(Routine routine)
		{
			if (!routine.routine.MoveNext())
				routines.Remove(routine);
			else
				routine.resumeAt = Time.time + ((routine.routine.Current as WaitForSeconds)?.seconds ?? 0);
		}

		public static void Load(string levelName, System.Action build)
		{
			objects = new List<GameObject>();
			routines = new List<Routine>();
			scene++;
			Application.loadedLevelName = levelName;
			build();
		}

		// Runs the scene for the given seconds of frames; eachFrame is the physics' part of a frame.
		public static void Run(float seconds, System.Action eachFrame = null)
		{
			for (int frame = 0; frame < System.Math.Round(seconds / step); frame++)
			{
				int current = scene;
				Time.deltaTime = step * Time.timeScale;
				Time.time += Time.deltaTime;
				eachFrame?.Invoke();
				List<MonoBehaviour> behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
				foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
				{
					behaviour.started = true;
					if (current == scene)
						behaviour.Send("Start", null);
				}
				foreach (MonoBehaviour behaviour in behaviours)
					if (current == scene)
						behaviour.Send("Update", null);
				foreach (Routine routine in routines.ToList())
					if (current == scene && routines.Contains(routine) && Time.time + step / 2 >= routine.resumeAt)
						Resume(routine);
			}
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static Dictionary<string, System.Action> levels = new Dictionary<string, System.Action>();

		public static void LoadLevel(string name)
		{
			Engine.Load(name, levels[name]);
		}

		public static void LoadLevelAsync(string name)
		{
			// Loads at once in this stub, unlike Unity, where an async load completes over later
			// frames.
			LoadLevel(name);
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
		}

		public static void Quit()
		{
			// Only logs; Unity quits the running player.
			Debug.Log("Application.Quit");
		}
	}

	public static class PlayerPrefs
	{
		public static Dictionary<string, int> values = new Dictionary<string, int>();

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			Debug.Log("PlayerPrefs.SetInt " + key + " " + value);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}
	}
}
