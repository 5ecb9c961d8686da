// Stand-in for Unity: objects, game objects, components, transforms, scripts and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return o is not null && !o.destroyed; }

		// Takes effect at the end of the frame, as in Unity.
		public static void Destroy(Object o)
		{
			if (o) Host.destroyQueue.Add(o);
		}

		// Destroyed once that many seconds of game time have passed.
		public static void Destroy(Object o, float seconds)
		{
			Host.timedDestroys.Add(new KeyValuePair<Object, float>(o, Time.time + seconds));
		}

		/// <summary>
		/// The rotation is ignored, as Quaternion keeps none.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Instantiate(original);
			copy.transform.position = position;
			return copy;
		}

		// Copies the tree with its components: fields and arrays copied, references inside the tree pointing at the copies.
		public static GameObject Instantiate(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> originals = new List<GameObject>();
			original.transform.Collect(originals);
			foreach (GameObject go in originals)
			{
				GameObject copy = new GameObject(go.name, false);
				copy.tag = go.tag;
				copy.layer = go.layer;
				copy.active = go.activeSelf;
				map[go] = copy;
				foreach (Component c in go.components)
				{
					Component cc = (Component)c.MemberwiseClone();
					cc.gameObject = copy;
					// Awake and Start wait for the next Host.Step; Unity runs Awake of an active
					// copy inside Instantiate.
					if (cc is MonoBehaviour mb) mb.awoken = mb.started = false;
					copy.components.Add(cc);
					map[c] = cc;
				}
				copy.transform = (Transform)map[go.transform];
			}
			foreach (Object o in map.Values)
			{
				if (o is Component c)
				{
					CopyFields(c, map);
					c.AfterCopy();
				}
			}
			foreach (GameObject go in originals)
			{
				Transform t = go.transform;
				Transform ct = ((GameObject)map[go]).transform;
				ct.children = new List<Transform>();
				foreach (Transform child in t.children) ct.children.Add((Transform)map[child]);
				ct.parentTransform = go == original ? null : (Transform)map[t.parent];
				Host.Register((GameObject)map[go]);
			}
			return (GameObject)map[original];
		}

		static void CopyFields(object target, Dictionary<Object, Object> map)
		{
			for (Type type = target.GetType(); type != null && type != typeof(Object); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(target);
					if (v is Object o && map.TryGetValue(o, out Object mapped))
					{
						f.SetValue(target, mapped);
					}
					else if (v is System.Array array && !f.IsInitOnly)
					{
						System.Array copy = (System.Array)array.Clone();
						for (int i = 0; i < copy.Length && copy.Rank == 1; i++)
						{
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
						}
						f.SetValue(target, copy);
					}
				}
			}
		}

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		bool activeFlag = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool inScene;

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool register)
		{
			this.name = name;
			if (register)
			{
				transform = AddComponent<Transform>();
				Host.Register(this);
			}
		}

		// Reads whether it is live (as Unity 4 reads it); sets its own flag.
		public bool active { get { return activeInHierarchy; } set { activeFlag = value; } }

		public bool activeSelf { get { return activeFlag; } }

		// Live: itself and every parent active, and not destroyed.
		public bool activeInHierarchy
		{
			get
			{
				if (!this || !activeFlag) return false;
				return transform.parent == null || transform.parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) { activeFlag = value; }

		public void SetActiveRecursively(bool value)
		{
			activeFlag = value;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(value);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && c) return c;
			}
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c) && c).ToArray(); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		// Calls the method of that name on every script of this object, private ones too.
		public void SendMessage(string methodName, params object[] args)
		{
			foreach (Component c in components.ToArray())
			{
				// An object with no script that has the method is passed over silently; Unity's
				// default SendMessage logs an error when nothing receives it.
				if (c is MonoBehaviour mb && c) mb.Call(methodName, args);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public Animation animation { get { return gameObject.animation; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal virtual void AfterCopy()
		{
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal float wait;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// Writes to the console instead of Unity's log.
		/// </summary>
		public static void print(object message) { Console.WriteLine(message); }

		// Runs the iterator at once up to its first yield; the frame loop goes on with it.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { routine = routine, owner = this };
			Host.Advance(co);
			if (!co.done) Host.coroutines.Add(co);
			return co;
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		internal static MethodInfo Find(Type type, string methodName)
		{
			if (!methods.TryGetValue((type, methodName), out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
				{
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (mi.Name == methodName) { m = mi; break; }
					}
				}
				methods[(type, methodName)] = m;
			}
			return m;
		}

		internal void Call(string methodName, params object[] args)
		{
			MethodInfo m = Find(GetType(), methodName);
			if (m == null) return;
			object result = m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
			if (result is IEnumerator routine) StartCoroutine(routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		// A child follows its parent: offset scaled by the parent's localScale, no rotation.
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(localPosition, parent.lossyScale); }
			set
			{
				if (parent == null) { localPosition = value; return; }
				Vector3 s = parent.lossyScale;
				Vector3 d = value - parent.position;
				localPosition = new Vector3(s.x == 0f ? 0f : d.x / s.x, s.y == 0f ? 0f : d.y / s.y, s.z == 0f ? 0f : d.z / s.z);
			}
		}

		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(localScale, parent.lossyScale); } }

		// The object's x axis; with no rotation kept, it is stored as given (normalized).
		Vector3 rightAxis = Vector3.right;
		public Vector3 right { get { return rightAxis; } set { rightAxis = value.normalized; } }

		internal void Collect(List<GameObject> list)
		{
			list.Add(gameObject);
			foreach (Transform child in children) child.Collect(list);
		}
	}
}
