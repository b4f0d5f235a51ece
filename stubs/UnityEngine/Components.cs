// Stand-in for the Unity engine (see README.md): the built-in components that the scripts in
// src/ use. Nothing is drawn, played or simulated: each keeps the state the scripts set, and
// Engine.cs advances animations and records sounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);

		internal Material Copy() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		private Material ownMaterial = new Material();

		/// <summary>This renderer's own material.</summary>
		public Material material { get { return ownMaterial; } set { ownMaterial = value; } }

		internal override Component Copy()
		{
			Renderer copy = (Renderer)MemberwiseClone();
			copy.ownMaterial = ownMaterial.Copy();
			return copy;
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider { }

	public class SphereCollider : Collider { }

	public class CharacterController : Collider
	{
		/// <summary>Set by the host, as physics would, from the ground under the character.</summary>
		public bool isGrounded { get; set; }

		/// <summary>Moves the transform by the motion; the host resolves contacts.</summary>
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }
	}

	public class ControllerColliderHit
	{
		/// <summary>Made by the host for a contact of a CharacterController.</summary>
		public ControllerColliderHit(GameObject gameObject, Vector3 normal)
		{
			this.gameObject = gameObject;
			this.normal = normal;
		}

		public GameObject gameObject { get; private set; }
		public Vector3 normal { get; private set; }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public float pitch = 1;
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }

		/// <summary>Recorded in Engine.ClipsPlayed.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Engine.ClipsPlayed.Add((clip, position, volume));
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum QueueMode { CompleteOthers = 0, PlayNow = 5 }

	public class AnimationClip : Object
	{
		/// <summary>A clip of that many seconds, made by the host.</summary>
		public AnimationClip(float length) { this.length = length; }

		public float length { get; private set; }
	}

	public class AnimationState
	{
		internal bool playing;

		public string name { get; internal set; }
		public float length { get; internal set; }
		public float time;
		public float speed = 1;
		public int layer;
		public WrapMode wrapMode;

		/// <summary>A missing state (null) is false.</summary>
		public static implicit operator bool(AnimationState state) { return state != null; }

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour
	{
		private List<AnimationState> states = new List<AnimationState>();
		private List<string> queued = new List<string>();

		/// <summary>The default clip that Play() plays: the first one added.</summary>
		public AnimationClip clip;
		private string clipName;

		/// <summary>Adds a clip under that name; only added clips exist.</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, length = clip.length });
			if (this.clip == null)
			{
				this.clip = clip;
				clipName = newName;
			}
		}

		/// <summary>The state of that clip, or null when there is none.</summary>
		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public bool isPlaying { get { return states.Exists(s => s.playing); } }

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }

		public void Play() { if (clipName != null) Play(clipName); }

		/// <summary>Stops the other states on its layer and plays this one from its current time.</summary>
		public void Play(string name)
		{
			AnimationState state = this[name];
			if (state == null)
				return;
			foreach (AnimationState other in states)
				if (other != state && other.layer == state.layer && other.playing)
					Rewind(other);
			state.playing = true;
		}

		public void CrossFade(string name) { Play(name); }

		public void CrossFade(string name, float fadeLength) { Play(name); }

		/// <summary>PlayNow plays at once; CompleteOthers once nothing else plays.</summary>
		public void CrossFadeQueued(string name, float fadeLength, QueueMode queue)
		{
			if (queue == QueueMode.PlayNow || !isPlaying)
				Play(name);
			else
				queued.Add(name);
		}

		public void Stop() { foreach (AnimationState s in states) Rewind(s); }

		public void Stop(string name) { AnimationState s = this[name]; if (s != null) Rewind(s); }

		private static void Rewind(AnimationState s)
		{
			s.playing = false;
			s.time = 0;
		}

		/// <summary>One frame: time += deltaTime * speed, then the wrap mode decides.</summary>
		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in states)
			{
				if (!s.playing)
					continue;
				s.time += deltaTime * s.speed;
				if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong)
				{
					if (s.length > 0 && (s.time > s.length || s.time < 0))
						s.time = ((s.time % s.length) + s.length) % s.length;
				}
				else if (s.wrapMode == WrapMode.ClampForever)
					s.time = Math.Max(0, Math.Min(s.time, s.length));
				else if ((s.speed >= 0 && s.time >= s.length) || (s.speed < 0 && s.time <= 0))
					Rewind(s);
			}
			if (queued.Count > 0 && !isPlaying)
			{
				Play(queued[0]);
				queued.RemoveAt(0);
			}
		}

		internal override Component Copy()
		{
			Animation copy = (Animation)MemberwiseClone();
			copy.states = states.ConvertAll(s => s.Copy());
			copy.queued = new List<string>(queued);
			return copy;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	/// <summary>An unrotated perspective camera looking along +z, 60 degrees high, aspect Screen.width/height.</summary>
	public class Camera : Behaviour
	{
		private static readonly float halfTan = (float)Math.Tan(Math.PI / 6);

		private float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float h = 2 * d.z * halfTan;
			return new Vector3(0.5f + d.x / (h * Aspect), 0.5f + d.y / h, d.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = 2 * position.z * halfTan;
			return transform.position + new Vector3((position.x - 0.5f) * h * Aspect, (position.y - 0.5f) * h, position.z);
		}

		/// <summary>The ray from the camera through a screen point (pixels, origin bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 far = ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, 1));
			return new Ray(transform.position, far - transform.position);
		}
	}

	public static class Physics
	{
		/// <summary>The nearest active collider whose box (centre position, size lossyScale) the ray enters.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Collider c = go.collider;
				if (c == null || !c.enabled || !go.ActiveInScene)
					continue;
				float t;
				if (Enters(ray, go.transform.position, go.transform.lossyScale / 2, out t) && t < best)
				{
					best = t;
					hitInfo.transform = go.transform;
				}
			}
			return hitInfo.transform != null;
		}

		private static bool Enters(Ray ray, Vector3 centre, Vector3 half, out float t)
		{
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x - centre.x, ray.origin.y - centre.y, ray.origin.z - centre.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] h = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (Math.Abs(o[i]) > h[i])
						return false;
					continue;
				}
				float a = (-h[i] - o[i]) / d[i], b = (h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			t = near;
			return near <= far;
		}
	}
}
