// Stand-in for the Unity engine, not Unity itself: objects, components, transforms and coroutines,
// only as far as the game's scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Objects, components and transforms that register in Engine's static lists, trimmed from
	/// Unity's: Destroy acts at once, removing the components, the children and the object before
	/// the call returns, where Unity waits until the end of the frame.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		public bool persistent; // Marked by DontDestroyOnLoad.

		public virtual string name { get; set; }

		/// <summary>
		/// Only a Prefab from Resources.Load can be copied; any other object throws on the cast,
		/// where Unity clones it.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			return Engine.Build(((Prefab)original).build);
		}

		public static void Destroy(Object obj)
		{
			if(obj != null)
			{
				obj.Destroyed();
			}
		}

		internal virtual void Destroyed()
		{
			destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if(target != null)
			{
				target.persistent = true;
			}
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return (aNull || bNull) ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}
	}

	// What Resources.Load gives for a prefab the host registered; Instantiate builds it anew.
	public class Prefab : Object
	{
		internal Func<GameObject> build;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true; // Each object's own flag, as in Unity 3.
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public Transform transform { get; private set; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.Added(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach(Component c in components)
			{
				if(c is T)
				{
					return (T)c;
				}
			}
			return null;
		}

		/// <summary>
		/// Inactive children are searched too, unlike Unity, which returns a component only from an
		/// active object.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			for(int i = 0; found == null && i < transform.children.Count; i++)
			{
				found = transform.children[i].gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		/// <summary>
		/// Deactivating sends no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActiveRecursively(bool state)
		{
			bool wasActive = active;
			active = state;
			if(state && !wasActive)
			{
				foreach(Component c in components.ToArray())
				{
					Engine.Enable(c);
				}
			}
			foreach(Transform child in transform.children.ToArray())
			{
				child.gameObject.SetActiveRecursively(state);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.active && o.name == name);
		}

		internal override void Destroyed()
		{
			foreach(Component c in components.ToArray())
			{
				Destroy(c);
			}
			foreach(Transform child in transform.children.ToArray())
			{
				Destroy(child.gameObject);
			}
			transform.parent = null;
			Engine.objects.Remove(this);
			destroyed = true;
		}
	}

	public class Component : Object
	{
		internal bool awake;
		internal bool started;
		internal int awakeFrame;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		internal override void Destroyed()
		{
			if(awake)
			{
				Engine.Send(this, "OnDestroy");
			}
			destroyed = true;
			gameObject.components.Remove(this);
			Engine.components.Remove(this);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;
		internal readonly List<Transform> children = new List<Transform>();
		Transform mParent;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if(mParent != null)
				{
					mParent.children.Remove(this);
				}
				mParent = value;
				if(value != null)
				{
					value.children.Add(this);
				}
			}
		}

		/// <summary>
		/// Only parent positions are added; Unity also applies the parents' rotation and scale.
		/// </summary>
		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}
	}

	public class MonoBehaviour : Component
	{
		internal readonly List<Routine> routines = new List<Routine>();

		public void StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine(routine);
			if(r.Step())
			{
				routines.Add(r);
			}
		}

		public void StopAllCoroutines()
		{
			routines.Clear();
		}
	}

	class Routine
	{
		public readonly IEnumerator body;
		int frame;
		float until;

		public Routine(IEnumerator body)
		{
			this.body = body;
		}

		// Resumes in a later frame, once its WaitForSeconds has passed.
		public bool Ready
		{
			get { return frame < Engine.frame && Time.time >= until - 0.0001f; }
		}

		public bool Step()
		{
			if(!body.MoveNext())
			{
				return false;
			}
			WaitForSeconds wait = body.Current as WaitForSeconds;
			frame = Engine.frame;
			until = Time.time + (wait == null ? 0 : wait.seconds);
			return true;
		}
	}
}
