// Host side of the engine stand-in (not Unity API): runs frames, sends application events,
// simulates input, resets everything between tests and names the PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static List<GameObject> s_Roots = new List<GameObject>();
		internal static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static List<Animation> s_Animations = new List<Animation>();
		internal static List<AudioSource> s_AudioSources = new List<AudioSource>();
		internal static List<Object> s_DestroyQueue = new List<Object>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static List<Invocation> s_Invokes = new List<Invocation>();
		static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		internal class Invocation { public MonoBehaviour owner; public string method; public float next; public float rate; }

		/// <summary>Every Debug line, URL opened and native call, in order.</summary>
		public static readonly List<string> Logs = new List<string>();
		public static readonly List<string> OpenedURLs = new List<string>();
		public static readonly List<string> NativeCalls = new List<string>();
		/// <summary>Exceptions thrown by scripts (logged, as Unity does, and kept here).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Where printed lines go; null prints nothing.</summary>
		public static Action<string> Output = Console.WriteLine;

		/// <summary>The file PlayerPrefs.Save writes; setting it loads the file if it exists.</summary>
		public static string PlayerPrefsPath
		{
			get { return PlayerPrefs.s_Path; }
			set { PlayerPrefs.s_Path = value; PlayerPrefs.LoadFile(); }
		}

		/// <summary>A prefab: kept out of the scene (never found, woken or updated) for Instantiate.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.m_Asset = true;
			s_Roots.Remove(go);
			return go;
		}

		internal static void Print(string line)
		{
			if (Output != null) Output(line);
		}

		/// <summary>Press (or release) the mouse at a screen point for the next frame.</summary>
		public static void MouseDown(Vector3 screenPoint) { Input.s_MousePosition = screenPoint; Input.s_Down = true; }
		public static void MouseUp(Vector3 screenPoint) { Input.s_MousePosition = screenPoint; Input.s_Up = true; }
		public static void KeyUp(KeyCode key) { Input.s_KeysUp.Add(key); }

		/// <summary>One frame: Start, Update, coroutines, invokes, animation and audio, LateUpdate, OnGUI, destroys.</summary>
		public static void Step(float dt)
		{
			Time.s_FrameTime = dt;
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (MonoBehaviour b in Live())
			{
				if (!b.m_Started && Runs(b)) { b.m_Started = true; Call(b, "Start", null); }
			}
			Phase("Update");
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (!s_Coroutines.Contains(co)) continue;
				if (!co.m_Owner.gameObject.activeInHierarchy || !Guard(co.Advance)) s_Coroutines.Remove(co);
			}
			foreach (Invocation inv in s_Invokes.ToArray())
			{
				if (Time.time < inv.next || !s_Invokes.Contains(inv) || !inv.owner.gameObject.activeInHierarchy) continue;
				if (inv.rate > 0f) inv.next = Time.time + inv.rate; else s_Invokes.Remove(inv);
				Call(inv.owner, inv.method, null);
			}
			foreach (Animation a in s_Animations.ToArray()) if (a.enabled && a.gameObject.activeInHierarchy) a.Advance(Time.deltaTime);
			foreach (AudioSource s in s_AudioSources.ToArray()) s.Advance(dt);
			Phase("LateUpdate");
			Phase("OnGUI");

			List<Object> queue = new List<Object>(s_DestroyQueue);
			s_DestroyQueue.Clear();
			foreach (Object o in queue) DestroyNow(o);
			Input.EndFrame();
		}

		/// <summary>Sends OnApplicationQuit to every script.</summary>
		public static void Quit() { Broadcast("OnApplicationQuit", null); }
		/// <summary>Sends OnApplicationPause(pause) to every script.</summary>
		public static void Pause(bool pause) { Broadcast("OnApplicationPause", pause); }

		static void Broadcast(string message, object arg)
		{
			foreach (MonoBehaviour b in Live()) if (b.gameObject.activeInHierarchy) Call(b, message, arg);
		}

		/// <summary>Forgets every object, timer, input, save and record: a fresh engine.</summary>
		public static void Reset()
		{
			foreach (GameObject root in s_Roots.ToArray()) DestroyNow(root);
			s_Roots.Clear(); s_Behaviours.Clear(); s_Animations.Clear(); s_AudioSources.Clear();
			s_DestroyQueue.Clear(); s_Coroutines.Clear(); s_Invokes.Clear();
			Logs.Clear(); OpenedURLs.Clear(); NativeCalls.Clear(); Exceptions.Clear();
			Time.Reset();
			Input.EndFrame();
			Input.s_MousePosition = Vector3.zero;
			Random.InitState(0);
			PlayerPrefs.s_Path = null;
			PlayerPrefs.DeleteAll();
			Resources.s_Cache.Clear();
			Application.targetFrameRate = -1;
			AndroidJavaClass.Returns.Clear();
			Social.Reset();
		}

		static MonoBehaviour[] Live() { return s_Behaviours.ToArray(); }
		static bool Runs(MonoBehaviour b) { return !b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Phase(string message)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (MonoBehaviour b in s_Behaviours) if (b.m_Started && Runs(b)) list.Add(b);
			foreach (MonoBehaviour b in list) if (Runs(b)) Call(b, message, null);
		}

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour) s_Behaviours.Add((MonoBehaviour)c);
			if (c is Animation) s_Animations.Add((Animation)c);
			if (c is AudioSource) s_AudioSources.Add((AudioSource)c);
		}

		internal static void Awake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.m_Awoken) return;
			b.m_Awoken = true;
			Call(b, "Awake", null);
		}

		/// <summary>Wakes the components of an object that became active, parents before children.</summary>
		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray()) if (!c.m_Destroyed) Awake(c);
			foreach (Transform child in go.transform.m_Children.ToArray()) AwakeTree(child.gameObject);
		}

		/// <summary>Calls a message method found by name on the class or a base class, public or not.</summary>
		internal static bool Call(Component target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return false;
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			Guard(() => { m.Invoke(target, args); return true; });
			return true;
		}

		static bool Guard(Func<bool> action)
		{
			try { return action(); }
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Exceptions.Add(e);
				Debug.LogException(e);
				return false;
			}
		}

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				}
			}
			s_Methods[key] = found;
			return found;
		}

		static void DestroyNow(Object o)
		{
			if (o.m_Destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.m_Children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.m_Components.ToArray()) DestroyNow(c);
				if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
				s_Roots.Remove(go);
				go.m_Destroyed = true;
				return;
			}
			Component comp = (Component)o;
			comp.m_Destroyed = true;
			comp.gameObject.m_Components.Remove(comp);
			s_Behaviours.Remove(comp as MonoBehaviour);
			s_Animations.Remove(comp as Animation);
			s_AudioSources.Remove(comp as AudioSource);
			s_Coroutines.RemoveAll(c => c.m_Owner == comp);
			s_Invokes.RemoveAll(i => i.owner == comp);
		}
	}
}
