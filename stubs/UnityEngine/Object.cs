// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only what the game's scripts call, with Unity's lifecycle by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base of every engine object; a destroyed object compares equal to null, as in Unity.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// Unlike Unity, which removes a component passed to Destroy and delays destruction until
		/// the end of the frame, this stub ignores anything but a GameObject and tears the tree
		/// down at once.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null)
			{
				return;
			}
			if (go.activeInHierarchy)
			{
				go.Notify("OnDisable");
			}
			foreach (GameObject g in go.Tree())
			{
				foreach (Component c in g.components)
				{
					Host.Call(c, "OnDestroy");
					c.destroyed = true;
				}
				g.destroyed = true;
				Host.objects.Remove(g);
			}
			go.transform.parent = null;
		}

		/// <summary>
		/// A component passed here throws at the cast, while Unity accepts a component and keeps
		/// its GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			((GameObject)obj).keep = true;
		}

		/// <summary>
		/// Deep copy of a GameObject tree; component fields that point inside the tree point at the copies.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			// A non-GameObject throws at this cast, and the copy keeps the original's name, where
			// Unity appends "(Clone)".
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			foreach (GameObject g in source.Tree())
			{
				map[g] = (Object)g.MemberwiseClone();
				foreach (Component c in g.components)
				{
					map[c] = (Object)c.MemberwiseClone();
				}
			}
			foreach (Object copy in map.Values)
			{
				for (Type t = copy.GetType(); t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						f.SetValue(copy, Remap(f.GetValue(copy), map));
					}
				}
			}
			GameObject root = (GameObject)map[source];
			root.transform.parentTransform = null;
			foreach (GameObject g in root.Tree())
			{
				g.isAsset = false;
				Host.objects.Add(g);
				foreach (Component c in g.components)
				{
					Behaviour b = c as Behaviour;
					if (b != null)
					{
						b.started = false;
					}
					Host.Awake(c);
				}
			}
			return root;
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o is not null)
			{
				return map.TryGetValue(o, out Object copy) ? copy : o;
			}
			IList list = value as IList;
			Type element = list == null ? null : list is Array ? list.GetType().GetElementType() : list.GetType().GetGenericArguments()[0];
			if (element == null || !typeof(Object).IsAssignableFrom(element))
			{
				return value;
			}
			IList result = list is Array ? Array.CreateInstance(element, list.Count) : (IList)Activator.CreateInstance(list.GetType());
			for (int i = 0; i < list.Count; i++)
			{
				if (list is Array)
				{
					result[i] = Remap(list[i], map);
				}
				else
				{
					result.Add(Remap(list[i], map));
				}
			}
			return result;
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	/// <summary>
	/// A named object in the scene with its components; the first is always its Transform.
	/// </summary>
	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep;
		internal bool isAsset;
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Host.Awake(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return c as T;
				}
			}
			return null;
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
			{
				return;
			}
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
			{
				activeSelf = true;
				Notify(value ? "OnEnable" : "OnDisable");
				activeSelf = value;
			}
		}

		/// <summary>
		/// Calls the method on each behaviour of this active subtree; OnDisable also stops its coroutines.
		/// </summary>
		internal void Notify(string method)
		{
			foreach (GameObject g in Tree())
			{
				if (g.activeInHierarchy)
				{
					foreach (Component c in g.components)
					{
						Host.Call(c, method);
						if (method == "OnDisable")
						{
							Host.coroutines.ForEach(r => r.done |= r.owner == c);
						}
					}
				}
			}
		}

		/// <summary>
		/// A method that no component has is skipped silently here, while Unity's default
		/// SendMessage logs an error when nothing receives it.
		/// </summary>
		public void SendMessage(string method)
		{
			foreach (Component c in components.ToArray())
			{
				Host.Call(c, method);
			}
		}

		public static GameObject Find(string name)
		{
			return Host.objects.Find(g => g.name == name && g.activeInHierarchy);
		}

		internal List<GameObject> Tree()
		{
			List<GameObject> tree = new List<GameObject>();
			tree.Add(this);
			foreach (Transform child in transform.children)
			{
				tree.AddRange(child.gameObject.Tree());
			}
			return tree;
		}
	}

	/// <summary>
	/// Something attached to a GameObject.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>
	/// A component the frame loop updates while it is enabled.
	/// </summary>
	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	/// <summary>
	/// A game script, with coroutines.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string method)
		{
			return StartCoroutine((IEnumerator)Host.Call(this, method), method);
		}

		private Coroutine StartCoroutine(IEnumerator routine, string method)
		{
			Coroutine c = new Coroutine();
			c.owner = this;
			c.routine = routine;
			c.method = method;
			c.Step();
			Host.coroutines.Add(c);
			return c;
		}

		public void StopCoroutine(string method)
		{
			Host.coroutines.ForEach(r => r.done |= r.owner == this && r.method == method);
		}
	}

	/// <summary>
	/// Position, rotation, scale and the parent-child hierarchy.
	/// </summary>
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string part in path.Split('/'))
			{
				found = found == null ? null : found.children.Find(c => c.gameObject.name == part);
			}
			return found;
		}
	}
}
