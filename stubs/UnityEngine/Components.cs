// Stands in for Unity's built-in components: colliders, bodies, animation, navigation, sound, rendering and cameras.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;

		public void WakeUp() { }
		public void Sleep() { }
		/// <summary>
		/// The force goes straight into velocity, with no mass or time step, unlike Unity, which
		/// applies it during the physics step and scales it by mass.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		/// <summary>
		/// Ignores explosionRadius and upwardsModifier and has no falloff with distance, unlike
		/// Unity.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) { velocity += (transform.position - explosionPosition).normalized * explosionForce; }
	}

	public class CharacterController : Collider
	{
		Vector3 last;
		bool measured;
		public Vector3 velocity { get; private set; }

		internal override void EngineUpdate()
		{
			Vector3 p = transform.position;
			velocity = measured ? (p - last) / Time.deltaTime : Vector3.zero;
			last = p;
			measured = true;
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers }

	public class AnimationState
	{
		public string name;
		public float time, speed = 1, length = 1;
		public WrapMode wrapMode;
		public bool enabled;
		internal Animation owner;

		public float normalizedTime
		{
			get { return time / length; }
			set { time = value * length; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public WrapMode wrapMode;
		public AnimationCullingType cullingType;

		public AnimationState this[string name]
		{
			get
			{
				// An unknown name creates a new state here; Unity returns null for an animation
				// the component does not hold.
				if (!states.TryGetValue(name, out AnimationState s))
				states[name] = s = new AnimationState { name = name, owner = this };
				return s;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return states.Values.ToList().GetEnumerator();
		}

		public bool isPlaying
		{
			get { return states.Values.Any(s => s.enabled); }
		}

		public bool IsPlaying(string name)
		{
			return states.TryGetValue(name, out AnimationState s) && s.enabled;
		}

		/// <summary>
		/// Always returns true, even for a name with no clip, where Unity returns false.
		/// </summary>
		public bool Play(string name)
		{
			foreach (AnimationState s in states.Values) s.enabled = false;
			this[name].enabled = true;
			return true;
		}

		/// <summary>
		/// Switches at once, with no fade.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }

		public void Stop()
		{
			foreach (AnimationState s in states.Values)
			{
				s.enabled = false;
				s.time = 0;
			}
		}

		internal override void OnCloned()
		{
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> p in states)
			copy[p.Key] = new AnimationState { name = p.Key, time = p.Value.time, speed = p.Value.speed, length = p.Value.length, wrapMode = p.Value.wrapMode, enabled = p.Value.enabled, owner = this };
			states = copy;
		}

		internal override void EngineUpdate()
		{
			foreach (AnimationState s in states.Values.ToList())
			{
				if (!s.enabled) continue;
				s.time += Time.deltaTime * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) continue;
				if (s.time >= s.length || s.time < 0)
				{
					s.enabled = false;
					s.time = 0;
				}
			}
		}
	}

	public class NavMeshAgent : Behaviour
	{
		Vector3 target;
		public float speed = 3.5f, stoppingDistance;
		public bool hasPath, updatePosition = true, updateRotation = true, pathPending;
		public Vector3 velocity;
		bool stopped;

		public float remainingDistance
		{
			get { return hasPath ? Vector3.Distance(transform.position, destination) : 0; }
		}

		public Vector3 destination
		{
			get { return target; }
			set { SetDestination(value); }
		}

		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			hasPath = true;
			return true;
		}

		public void Stop() { stopped = true; velocity = Vector3.zero; }
		public void Stop(bool stopUpdates) { Stop(); }
		public void Resume() { stopped = false; }

		/// <summary>
		/// Moves in a straight line to the destination, with no path search, unlike Unity's
		/// navigation mesh.
		/// </summary>
		internal override void EngineUpdate()
		{
			if (!hasPath || stopped) return;
			Vector3 to = destination - transform.position;
			float step = speed * Time.deltaTime;
			if (to.magnitude <= Math.Max(stoppingDistance, 1e-3f))
			{
				velocity = Vector3.zero;
				return;
			}
			velocity = to.normalized * speed;
			if (updatePosition) transform.position += to.magnitude <= step ? to : to.normalized * step;
			if (updateRotation && (to.x != 0 || to.z != 0)) transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		float left;
		bool playing;

		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			playing = true;
			left = clip == null ? 1 : clip.length;
		}

		public void Stop()
		{
			playing = false;
		}

		/// <summary>
		/// Plays nothing; Unity creates a temporary audio source at the given position.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
		}

		internal override void EngineUpdate()
		{
			if (!playing || loop) return;
			left -= Time.deltaTime * Math.Abs(pitch);
			if (left <= 0) playing = false;
		}
	}

	public class AudioListener : Behaviour
	{
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override void OnCloned()
		{
			material = (Material)material.Shallow();
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class ParticleRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector4[] tangents = new Vector4[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];
		public Vector2[] uv = new Vector2[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			normals = new Vector3[0];
			tangents = new Vector4[0];
			triangles = new int[0];
			colors = new Color[0];
			uv = new Vector2[0];
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, farClipPlane = 1000;
		public float[] layerCullDistances = new float[32];
	}
}
