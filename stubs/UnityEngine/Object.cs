// Stand-in for the game engine, which these machines do not have: no part of the game, only the
// objects, components and behaviours that the game's scripts and the player call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Clones a GameObject into the loaded scene with copies of its components. Transforms have
		/// no rotation here, so rotation is not kept.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject;
			GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			clone.SetActive(source.activeSelf);
			foreach (Component component in source.components.Where(c => !(c is Transform)))
			{
				clone.Add(component.Copy());
			}
			clone.transform.position = position;
			return clone as T;
		}

		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject)
			{
				gameObject.destroyed = true;
				PlayerLoop.objects.Remove(gameObject);
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		/// <summary>
		/// A new object joins the loaded scene. A prefab is taken out of PlayerLoop.objects again.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			Add(new Transform());
			PlayerLoop.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Adding a RectTransform replaces the object's Transform, under the same parent, as on a UI
		/// object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		internal Component Add(Component component)
		{
			component.gameObject = this;
			if (component is Transform replacement)
			{
				replacement.parent = transform?.parent;
				components.Remove(transform);
				transform = replacement;
			}
			components.Add(component);
			return component;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

		/// <summary>
		/// Calls the method of that name, private ones too, on each behaviour of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				PlayerLoop.Send(behaviour, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the named IEnumerator method to its first yield, then steps it once a frame after
		/// the frame's LateUpdate, waiting out each WaitForSeconds in scaled time.
		/// </summary>
		public void StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			PlayerLoop.Step(this, (IEnumerator)method.Invoke(this, null));
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;

		public void Translate(Vector3 translation)
		{
			position += translation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin, anchorMax, offsetMin, offsetMax;

		/// <summary>
		/// The rect's size: its parent's size times its anchor span, plus its offset span. A root
		/// rect's size is its offset span.
		/// </summary>
		public Rect rect
		{
			get
			{
				float width = offsetMax.x - offsetMin.x;
				float height = offsetMax.y - offsetMin.y;
				if (parent is RectTransform parentRect)
				{
					Vector2 parentSize = parentRect.rect.size;
					width += parentSize.x * (anchorMax.x - anchorMin.x);
					height += parentSize.y * (anchorMax.y - anchorMin.y);
				}
				return new Rect { size = new Vector2(width, height) };
			}
		}
	}

	/// <summary>
	/// An axis-aligned box of size around the transform's position. Objects whose boxes start to
	/// overlap get OnCollisionEnter2D.
	/// </summary>
	public class BoxCollider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collision2D
	{
		internal Collision2D(GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; }
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public int sortingOrder;
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder;
	}

	/// <summary>
	/// There is no sound device here: playing a clip writes it to the log.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;

		public void Play()
		{
			Debug.Log(name + " plays " + clip.name + " at volume " + AudioListener.volume);
		}
	}

	public class AudioClip : Object
	{
	}

	public class Sprite : Object
	{
	}
}
