// Stand-in for Unity's built-in components (Camera, Physics and BoxCollider, Renderer and
// LineRenderer, Animation, AudioSource, GUI): no drawing or sound, but the times, hits and
// states the game waits on.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (GameObject root in EngineHost.s_Roots) Collect(root, list);
				return list.ToArray();
			}
		}
		static void Collect(GameObject go, List<Camera> list)
		{
			if (!go.activeInHierarchy) return;
			Camera c = go.GetComponent<Camera>();
			if (c != null && c.enabled) list.Add(c);
			foreach (Transform child in go.transform.m_Children) Collect(child.gameObject, list);
		}

		float Aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// The ray starts at the camera's own z and always runs along +z, so the camera's rotation
		/// is ignored, unlike Unity, whose orthographic ray follows the camera's facing and starts
		/// on its near clip plane.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			float x = c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * Aspect;
			float y = c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize;
			return new Ray(new Vector3(x, y, c.z), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / (orthographicSize * Aspect) + 1f) * 0.5f * Screen.width,
				((w.y - c.y) / orthographicSize + 1f) * 0.5f * Screen.height, w.z - c.z);
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>Against the BoxColliders of active objects on a layer in the mask; nearest wins.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			// Only BoxColliders are tested, without their object's rotation. A box that contains
			// the ray's origin is hit at distance 0, whereas Unity's Raycast does not report
			// colliders that the ray starts inside.
			hit = new RaycastHit();
			bool any = false;
			foreach (GameObject root in EngineHost.s_Roots.ToArray()) any |= Test(root, ray, ref hit, distance, layerMask);
			return any;
		}

		static bool Test(GameObject go, Ray ray, ref RaycastHit hit, float distance, int mask)
		{
			if (!go.activeInHierarchy) return false;
			bool any = false;
			BoxCollider box = go.GetComponent<BoxCollider>();
			if (box != null && (mask & (1 << go.layer)) != 0)
			{
				Vector3 c = go.transform.position + box.center, half = Vector3.Scale(box.size, go.transform.localScale) * 0.5f;
				float near = 0f, far = distance;
				if (Slab(ray.origin.x, ray.direction.x, c.x - half.x, c.x + half.x, ref near, ref far)
					&& Slab(ray.origin.y, ray.direction.y, c.y - half.y, c.y + half.y, ref near, ref far)
					&& Slab(ray.origin.z, ray.direction.z, c.z - half.z, c.z + half.z, ref near, ref far)
					&& (hit.collider == null || near < hit.distance))
				{
					hit.collider = box; hit.distance = near;
					any = true;
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray()) any |= Test(child.gameObject, ray, ref hit, distance, mask);
			return any;
		}

		static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(d) < 1e-6f) return o >= min && o <= max;
			float t1 = (min - o) / d, t2 = (max - o) / d;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public class Texture : Object { }
	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_Material;
		/// <summary>
		/// Gives a blank Material made on first use, unlike Unity, where this returns a copy of the
		/// shared material.
		/// </summary>
		public Material material { get { return m_Material ?? (m_Material = new Material()); } }
		internal override void OnCloned() { m_Material = null; }
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public Color startColor, endColor;
		public float startWidth, endWidth;
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		internal override void OnCloned() { base.OnCloned(); positions = (Vector3[])positions.Clone(); }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	/// <summary>One clip's playback; time grows and is never wrapped.</summary>
	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float time;
		public float speed = 1f;
		internal bool m_Playing;
		public float normalizedTime
		{
			get { return clip.length > 0f ? time / clip.length : 1f; }
			set { time = value * clip.length; }
		}
	}

	public class Animation : Behaviour
	{
		List<AnimationState> m_States = new List<AnimationState>();
		public AnimationClip clip;

		public void AddClip(AnimationClip clip, string newName)
		{
			m_States.Add(new AnimationState { clip = clip, name = newName });
			if (this.clip == null) this.clip = clip;
		}
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s != null ? s.clip : null; }
		public AnimationState this[string name] { get { return m_States.Find(s => s.name == name); } }

		/// <summary>Plays the default clip.</summary>
		public bool Play() { return clip != null && Play(m_States.Find(s => s.clip == clip).name); }
		/// <summary>Plays a clip from where its time stands; the others stop.</summary>
		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null) return false;
			foreach (AnimationState s in m_States) if (s != state) Stop(s.name);
			state.m_Playing = true;
			return true;
		}
		/// <summary>Stops and rewinds.</summary>
		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null) { s.m_Playing = false; s.time = 0f; }
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in m_States) if (s.m_Playing) s.time += dt * s.speed;
		}
		internal override void OnCloned()
		{
			List<AnimationState> states = m_States;
			m_States = new List<AnimationState>();
			foreach (AnimationState s in states) m_States.Add(new AnimationState { clip = s.clip, name = s.name, time = s.time, speed = s.speed, m_Playing = s.m_Playing });
		}
	}

	/// <summary>A silent clip that lasts its length.</summary>
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	/// <summary>Plays nothing audible; a clip plays for its length in real time.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pan;
		public bool loop;
		float m_Time;
		bool m_Playing, m_Paused;

		public bool isPlaying { get { return m_Playing && !m_Paused; } }
		public void Play() { m_Time = 0f; m_Playing = true; m_Paused = false; }
		public void Stop() { m_Playing = m_Paused = false; m_Time = 0f; }
		public void Pause() { m_Paused = m_Playing; }
		public void UnPause() { m_Paused = false; }

		internal void Advance(float dt)
		{
			if (!isPlaying || clip == null) return;
			m_Time += dt;
			if (m_Time >= clip.length) { if (loop) m_Time -= clip.length; else Stop(); }
		}
	}

	/// <summary>No immediate-mode GUI here.</summary>
	public static class GUI
	{
		/// <summary>
		/// Always false, unlike Unity, where it returns true on the frame the button is clicked.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }
	}
}
