// Stand-in for the game engine's player loop, which these machines do not have: no part of the
// game. It lays a scene, runs its frames of 0.02 s and sends the behaviours their messages.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		public const float frameTime = 0.02f;
		/// <summary>The objects of the loaded scene, in scene order. Prefabs are assets, not in it.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>Set by Application.Quit: no frame runs after it.</summary>
		public static bool quit { get; private set; }
		internal static int pendingScene = -1;
		static System.Action[] scenes;
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly List<(MonoBehaviour owner, IEnumerator steps, float resumeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		/// <summary>
		/// Starts a run: the engine's own state as at a launch, then scene 0 laid and its first frame.
		/// Each action lays the scene of its build index.
		/// </summary>
		public static void Launch(params System.Action[] sceneList)
		{
			scenes = sceneList;
			quit = false;
			Time.timeScale = 1;
			Time.time = 0;
			AudioListener.volume = 1;
			Load(0);
			Frame();
		}

		/// <summary>
		/// Destroys every object of the scene and lays the scene again. Statics and PlayerPrefs stay.
		/// </summary>
		static void Load(int index)
		{
			pendingScene = -1;
			foreach (GameObject gameObject in objects)
			{
				gameObject.destroyed = true;
			}
			objects.Clear();
			started.Clear();
			coroutines.Clear();
			touching.Clear();
			scenes[index]();
		}

		/// <summary>
		/// One frame: Start for each new behaviour, the player's input, FixedUpdate and the physics
		/// step while time runs, Update, LateUpdate, coroutine steps, then a pending LoadScene and
		/// the new scene's first frame.
		/// </summary>
		public static void Frame(System.Action input = null)
		{
			if (quit)
			{
				return;
			}
			Time.time += Time.deltaTime;
			StartNew();
			input?.Invoke();
			if (Time.timeScale > 0)
			{
				SendAll("FixedUpdate");
				Physics();
			}
			SendAll("Update");
			SendAll("LateUpdate");
			foreach (var coroutine in coroutines.Where(c => c.resumeAt <= Time.time).ToList())
			{
				coroutines.Remove(coroutine);
				if (!coroutine.owner.gameObject.destroyed)
				{
					Step(coroutine.owner, coroutine.steps);
				}
			}
			Input.keyUp = null;
			if (pendingScene >= 0)
			{
				Load(pendingScene);
				Frame();
			}
		}

		/// <summary>
		/// Runs frames for that many seconds of real time.
		/// </summary>
		public static void Run(float seconds)
		{
			for (int frame = 0; frame < System.Math.Round(seconds / frameTime); frame++)
			{
				Frame();
			}
		}

		internal static void Step(MonoBehaviour owner, IEnumerator steps)
		{
			if (steps.MoveNext())
			{
				coroutines.Add((owner, steps, Time.time + ((steps.Current as WaitForSeconds)?.seconds ?? 0)));
			}
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.gameObject.activeInHierarchy))
			{
				Send(behaviour, "OnApplicationQuit");
			}
			quit = true;
		}

		/// <summary>
		/// Calls the behaviour's method of that name, private ones too, if it has one.
		/// </summary>
		internal static void Send(MonoBehaviour behaviour, string message, object value = null)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		static List<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static bool Live(MonoBehaviour behaviour) => behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.gameObject.destroyed;

		static void StartNew()
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (!started.Contains(behaviour) && Live(behaviour))
				{
					started.Add(behaviour);
					Send(behaviour, "Start");
				}
			}
		}

		static void SendAll(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (started.Contains(behaviour) && Live(behaviour))
				{
					Send(behaviour, message);
				}
			}
		}

		/// <summary>
		/// Objects with a BoxCollider2D whose boxes start to overlap get OnCollisionEnter2D on every
		/// behaviour of both.
		/// </summary>
		static void Physics()
		{
			List<GameObject> bodies = objects.Where(o => o.activeInHierarchy && o.GetComponent<BoxCollider2D>() != null).ToList();
			var overlapping = new HashSet<(GameObject, GameObject)>();
			for (int i = 0; i < bodies.Count; i++)
			{
				for (int j = i + 1; j < bodies.Count; j++)
				{
					if (Overlap(bodies[i], bodies[j]))
					{
						overlapping.Add((bodies[i], bodies[j]));
					}
				}
			}
			var entered = overlapping.Where(pair => !touching.Contains(pair)).ToList();
			touching = overlapping;
			foreach ((GameObject a, GameObject b) in entered)
			{
				a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
				b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
			}
		}

		static bool Overlap(GameObject a, GameObject b)
		{
			Vector2 sizeA = a.GetComponent<BoxCollider2D>().size, sizeB = b.GetComponent<BoxCollider2D>().size;
			Vector3 positionA = a.transform.position, positionB = b.transform.position;
			return System.Math.Abs(positionA.x - positionB.x) * 2 < sizeA.x + sizeB.x
				&& System.Math.Abs(positionA.y - positionB.y) * 2 < sizeA.y + sizeB.y;
		}
	}
}
