// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, ScriptableObject): the members this game calls, with Unity's
// lifecycle driven by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null ? c.gameObject.name : m_Name; }
			set { Component c = this as Component; if (c != null) c.gameObject.name = value; else m_Name = value; }
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Destroyed at the end of the frame, as in Unity.</summary>
		public static void Destroy(Object obj)
		{
			if (obj) EngineHost.s_DestroyQueue.Add(obj);
		}

		/// <summary>Copies a GameObject with its children and components (a component: its object).</summary>
		public static Object Instantiate(Object original)
		{
			Component comp = original as Component;
			GameObject go = comp != null ? comp.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(go, null, map);
			foreach (var pair in map)
			{
				Component c = pair.Value as Component;
				if (c == null) continue;
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object v = f.GetValue(c) as Object;
						Object mapped;
						if (!ReferenceEquals(v, null) && f.Name != "m_GameObject" && map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
					}
				}
			}
			copy.name = go.name + "(Clone)";
			EngineHost.s_Roots.Add(copy);
			if (copy.activeInHierarchy) EngineHost.AwakeTree(copy);
			return comp != null ? map[comp] : copy;
		}

		static readonly MethodInfo s_Clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name, false);
			map[src] = dst;
			dst.m_Active = src.m_Active;
			dst.layer = src.layer;
			Transform t = dst.transform;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			map[src.transform] = t;
			if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				// MemberwiseClone copies every field, private and non-serialized ones included.
				// Reference fields such as lists and arrays stay shared with the original, apart
				// from the OnCloned resets and the Object references remapped above. Unity instead
				// gives the clone its own copies of serialized collections and leaves
				// non-serialized fields at their defaults.
				Component n = (Component)s_Clone.Invoke(c, null);
				n.m_GameObject = dst;
				n.OnCloned();
				dst.m_Components.Add(n);
				map[c] = n;
				EngineHost.Register(n);
			}
			foreach (Transform child in src.transform.m_Children) CloneTree(child.gameObject, t, map);
			return dst;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_Active = true;
		internal bool m_Asset;
		Transform m_Transform;
		public int layer;

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool root)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (root) EngineHost.s_Roots.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy
		{
			get { return m_Active && !m_Destroyed && (m_Transform.m_Parent == null ? !m_Asset : m_Transform.m_Parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Activating runs Awake, at once, on the components that had not woken yet.</summary>
		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is sent here, unlike Unity, which sends them on activation
			// and deactivation.
			if (m_Active == value) return;
			bool was = activeInHierarchy;
			m_Active = value;
			if (!was && activeInHierarchy) EngineHost.AwakeTree(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in m_Components) { T r = c as T; if (r != null && !c.m_Destroyed) return r; }
			return null;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			EngineHost.Register(c);
			if (activeInHierarchy) EngineHost.Awake(c);
			return c;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>Calls the named method on every script of this object.</summary>
		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool found = false;
			foreach (Component c in m_Components.ToArray())
			{
				if (c is MonoBehaviour && !c.m_Destroyed) found |= EngineHost.Call(c, methodName, value);
			}
			if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>A name with '/' is a path from a root object; only active objects are found.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject root in EngineHost.s_Roots.ToArray())
			{
				GameObject found = parts.Length > 1 ? FindPath(root, parts) : FindName(root, name);
				if (found != null) return found;
			}
			return null;
		}
		static GameObject FindPath(GameObject root, string[] parts)
		{
			if (root.name != parts[0]) return null;
			Transform t = root.transform.FindChild(string.Join("/", parts, 1, parts.Length - 1));
			return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
		}
		static GameObject FindName(GameObject go, string name)
		{
			if (!go.activeInHierarchy) return null;
			if (go.name == name) return go;
			foreach (Transform child in go.transform.m_Children)
			{
				GameObject found = FindName(child.gameObject, name);
				if (found != null) return found;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public T GetComponent<T>() where T : class { return m_GameObject.GetComponent<T>(); }
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Animation animation { get { return m_GameObject.animation; } }
		public void SendMessage(string methodName, object value = null) { m_GameObject.SendMessage(methodName, value); }
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal override void OnCloned() { m_Awoken = m_Started = false; }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine(this, routine);
			if (co.Advance()) EngineHost.s_Coroutines.Add(co);
			return co;
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineHost.s_Invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke(string methodName) { EngineHost.s_Invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
	}

	/// <summary>Position is the parent's position plus localPosition (no parent rotation or scale).</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				// localPosition is kept, so the world position moves with the new parent, whereas
				// setting parent in Unity keeps the world position and changes localPosition
				// instead.
				if (m_Parent != null) m_Parent.m_Children.Remove(this); else EngineHost.s_Roots.Remove(gameObject);
				bool was = gameObject.activeInHierarchy;
				m_Parent = value;
				if (value != null) value.m_Children.Add(this); else EngineHost.s_Roots.Add(gameObject);
				if (!was && gameObject.activeInHierarchy) EngineHost.AwakeTree(gameObject);
			}
		}
		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}
		/// <summary>
		/// Returns only the local rotation, unlike Unity, where rotation combines the parents'
		/// rotations.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		/// <summary>Finds a child by name or '/' path, inactive ones included.</summary>
		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.m_Children) if (child.name == part && !child.m_Destroyed) { next = child; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
	}

	/// <summary>Handle of a running coroutine; nested IEnumerators run inside it.</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour m_Owner;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		object m_Wait;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Stack.Push(routine); }

		/// <summary>Runs to the next yield; false once finished.</summary>
		internal bool Advance()
		{
			CustomYieldInstruction custom = m_Wait as CustomYieldInstruction;
			if (custom != null && custom.keepWaiting) return true;
			m_Wait = null;
			while (m_Stack.Count > 0)
			{
				IEnumerator top = m_Stack.Peek();
				if (!top.MoveNext()) { m_Stack.Pop(); continue; }
				IEnumerator nested = top.Current as IEnumerator;
				if (nested != null) { m_Stack.Push(nested); continue; }
				// Any yielded value other than an IEnumerator or a pending CustomYieldInstruction
				// resumes on the next Step. So WaitForEndOfFrame waits a whole frame instead of
				// resuming at the end of this one, and a yielded Coroutine is not waited for, both
				// unlike Unity.
				m_Wait = top.Current;
				return true;
			}
			return false;
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
