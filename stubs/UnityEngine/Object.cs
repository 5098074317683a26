// A stand-in for the Unity engine, not the engine: objects, components, the scene and its frames,
// with only the members that src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>Carried out at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Engine.destroyed.Add(obj);
		}

		/// <summary>The first live T on an active GameObject, else null.</summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal void Wake()
		{
			awoken = true;
			Call("Awake");
		}

		/// <summary>Calls the component's own Awake, Start, Update or FixedUpdate by name.</summary>
		internal void Call(string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null)
				((Action)method.CreateDelegate(typeof(Action), this))();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.roots.Add(transform);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		Component AddComponent(Type type)
		{
			foreach (RequireComponentAttribute required in type.GetCustomAttributes<RequireComponentAttribute>(true))
			{
				if (!components.Any(required.type.IsInstanceOfType))
					AddComponent(required.type);
			}

			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			if (component is Transform replacement)
			{
				// A RectTransform takes the plain Transform's place, keeping parent and children.
				Transform old = transform;
				replacement.parent = old.parent;
				replacement.children.AddRange(old.children);
				foreach (Transform child in old.children)
					child.parent = replacement;
				List<Transform> siblings = Engine.Siblings(old.parent);
				siblings[siblings.IndexOf(old)] = replacement;
				components[0] = replacement;
			}
			else
			{
				components.Add(component);
			}

			if (component is MonoBehaviour behaviour && activeInHierarchy)
				behaviour.Wake();
			return component;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponentAttribute : Attribute
	{
		internal readonly Type type;

		public RequireComponentAttribute(Type type)
		{
			this.type = type;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName, int order)
		{
		}
	}

	public class Canvas : Behaviour
	{
	}

	/// <summary>
	/// What the engine does for a game, for the example and the tests: runs frames and empties
	/// the scene.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<Object> destroyed = new List<Object>();

		internal static List<Transform> Siblings(Transform parent) => parent == null ? roots : parent.children;

		internal static IEnumerable<GameObject> All() => All(roots);

		static IEnumerable<GameObject> All(List<Transform> transforms)
		{
			foreach (Transform transform in transforms.ToArray())
			{
				yield return transform.gameObject;
				foreach (GameObject child in All(transform.children))
					yield return child;
			}
		}

		static float fixedLag;

		/// <summary>
		/// Each frame of frameTime seconds: Start once for the components not yet started, then
		/// FixedUpdate once per fixed step that the frames have covered, then Update, for the
		/// enabled components on active GameObjects; then the frame's Destroys.
		/// </summary>
		public static void RunFrames(int count, float frameTime = 0.02f)
		{
			for (int frame = 0; frame < count; frame++)
			{
				List<MonoBehaviour> behaviours = All().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
				foreach (MonoBehaviour behaviour in behaviours)
				{
					if (!behaviour.gameObject.activeInHierarchy)
						continue;
					if (!behaviour.awoken)
						behaviour.Wake();
					if (behaviour.enabled && !behaviour.started)
					{
						behaviour.started = true;
						behaviour.Call("Start");
					}
				}

				List<string> messages = new List<string>();
				for (fixedLag += frameTime; fixedLag >= Time.fixedDeltaTime * 0.999f; fixedLag -= Time.fixedDeltaTime)
					messages.Add("FixedUpdate");
				messages.Add("Update");
				foreach (string message in messages)
				{
					Time.deltaTime = message == "Update" ? frameTime : Time.fixedDeltaTime;
					foreach (MonoBehaviour behaviour in behaviours)
					{
						if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
							behaviour.Call(message);
					}
				}

				foreach (Object obj in destroyed)
				{
					if (obj is GameObject gameObject)
						Siblings(gameObject.transform.parent).Remove(gameObject.transform);
					else if (obj is Component component)
						component.gameObject.components.Remove(component);
				}
				destroyed.Clear();
			}
		}

		public static void ClearScene()
		{
			roots.Clear();
			destroyed.Clear();
			fixedLag = 0;
			Time.deltaTime = 0.02f;
		}
	}
}
