// Stand-in for the Unity engine's built-in components and assets: cameras, lights, sound,
// animation, colliders and physics queries, renderers, GUITexture/GUIText and NavMeshAgent.
// Assets (clips, textures, sprites) are blank placeholders with a name and, for clips, a length.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { public Texture() { } public Texture(string name) { this.name = name; } }
	public class Texture2D : Texture { public Texture2D(string name) : base(name) { } }
	public class Sprite : Object { public Sprite(string name) { this.name = name; } }

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		public AnimationClip(string name, float length, WrapMode wrapMode = WrapMode.Once) { this.name = name; this.length = length; this.wrapMode = wrapMode; }
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float speed = 1, time;
		public WrapMode wrapMode;
		internal bool playing;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return clip.length > 0 ? time / clip.length : 0; } set { time = value * clip.length; } }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { clip = clip, wrapMode = clip.wrapMode };
		}
		public AnimationState this[string stateName] { get { return states.TryGetValue(stateName, out var s) ? s : null; } }
		public bool IsPlaying(string stateName) { return states.TryGetValue(stateName, out var s) && s.playing; }
		/// <summary>
		/// Switches at once: every other state stops and this one restarts from 0 if it was not
		/// playing, with no fade, unlike Unity, which blends the two over a fade time.
		/// </summary>
		public void CrossFade(string stateName)
		{
			foreach (var pair in states)
				if (pair.Key != stateName) pair.Value.playing = false;
			AnimationState state = this[stateName];
			if (state != null && !state.playing) { state.playing = true; state.time = 0; }
		}
		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Values)
			{
				if (!s.playing) continue;
				s.time += dt * s.speed;
				if (s.time < s.length || s.wrapMode == WrapMode.Loop) continue;
				if (s.wrapMode == WrapMode.ClampForever) s.time = s.length;
				else { s.playing = false; s.time = 0; }
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;
		float startedAt;

		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startedAt < clip.length); } }
		/// <summary>
		/// Only marks the source as playing and writes a log line; no sound is made.
		/// </summary>
		public void Play()
		{
			playing = true;
			startedAt = Time.time;
			Engine.Log("[sound] " + name + " plays " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : ""));
		}
		public void Stop() { playing = false; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}
		float Tan { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }
		public Ray ScreenPointToRay(Vector3 screen)
		{
			float x = (screen.x / Screen.width * 2 - 1) * Tan * Aspect;
			float y = (screen.y / Screen.height * 2 - 1) * Tan;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
		/// <summary>Pixels from the bottom-left, and the distance in front of the camera as z.</summary>
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			return new Vector3((local.x / local.z / Tan / Aspect + 1) / 2 * Screen.width, (local.y / local.z / Tan + 1) / 2 * Screen.height, local.z);
		}
	}

	public class Light : Behaviour { public float intensity = 1; }

	public class Renderer : Behaviour { }
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class TextMesh : Component { public string text = ""; }

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public bool HitTest(Vector3 screen)
		{
			return enabled && gameObject.activeInHierarchy && pixelInset.Contains(new Vector2(screen.x, screen.y));
		}
	}
	public class GUIText : Behaviour { public string text = ""; }

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		bool moving;
		Vector3 target;
		public Vector3 destination { get { return target; } set { target = value; moving = true; } }
		public bool SetDestination(Vector3 point) { destination = point; return true; }
		/// <summary>
		/// Moves in a straight line toward the target at speed, unlike Unity, which follows a path
		/// over the navigation mesh and turns and accelerates.
		/// </summary>
		internal void Advance(float dt) { if (moving) transform.position = Vector3.MoveTowards(transform.position, target, speed * dt); }
	}

	public abstract class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 center;
		internal Vector3 worldCenter { get { return transform.position + transform.rotation * center; } }
		internal abstract bool Contains(Vector3 p);
		internal abstract Vector3 Closest(Vector3 p);
		/// <summary>Distance along the ray to the surface, or -1.</summary>
		internal abstract float Cast(Ray ray);
		internal bool Overlaps(Collider other)
		{
			if (other is SphereCollider s) return (Closest(s.worldCenter) - s.worldCenter).magnitude < s.radius;
			if (this is SphereCollider) return other.Overlaps(this);
			BoxCollider a = (BoxCollider)this, b = (BoxCollider)other;
			return a.Min.x < b.Max.x && b.Min.x < a.Max.x && a.Min.y < b.Max.y && b.Min.y < a.Max.y && a.Min.z < b.Max.z && b.Min.z < a.Max.z;
		}
	}

	public class SphereCollider : Collider
	{
		/// <summary>
		/// The radius ignores the transform's scale, unlike Unity, which scales it.
		/// </summary>
		public float radius = 0.5f;
		internal override bool Contains(Vector3 p) { return (p - worldCenter).magnitude < radius; }
		internal override Vector3 Closest(Vector3 p)
		{
			Vector3 d = p - worldCenter;
			return d.magnitude <= radius ? p : worldCenter + d.normalized * radius;
		}
		internal override float Cast(Ray ray)
		{
			Vector3 oc = ray.origin - worldCenter;
			float b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - radius * radius, disc = b * b - c;
			if (disc < 0) return -1;
			float t = -b - (float)Math.Sqrt(disc);
			return t >= 0 ? t : -1;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		/// <summary>
		/// The box stays aligned to the world axes and ignores the transform's scale, unlike Unity,
		/// whose box turns and scales with its transform.
		/// </summary>
		internal Vector3 Min { get { return worldCenter - size / 2; } }
		internal Vector3 Max { get { return worldCenter + size / 2; } }
		internal override bool Contains(Vector3 p)
		{
			Vector3 min = Min, max = Max;
			return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
		}
		internal override Vector3 Closest(Vector3 p) { return Vector3.Max(Min, Vector3.Min(Max, p)); }
		internal override float Cast(Ray ray)
		{
			float near = float.MinValue, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { Min.x, Min.y, Min.z }, hi = { Max.x, Max.y, Max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return -1; continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add((a, b)); ignored.Add((b, a)); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit, float.PositiveInfinity); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(new Ray(origin, direction), out hit, distance); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = default(RaycastHit);
			float best = distance;
			foreach (Collider c in Engine.Colliders())
			{
				if (c.Contains(ray.origin)) continue;
				float t = c.Cast(ray);
				if (t >= 0 && t <= best) { best = t; hit = new RaycastHit { collider = c, distance = t, point = ray.origin + ray.direction * t }; }
			}
			return hit.collider != null;
		}
	}
}
