// Stand-in for the Unity engine (UnityEngine): the built-in components the game's scripts use
// (camera, colliders and physics queries, renderers, sound, particles, animator, navigation),
// plain and headless: nothing is drawn or heard; each keeps the state Unity would. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float Tan { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float w = Screen.width / 2f, h = Screen.height / 2f;
			return new Vector3(w + l.x / (l.z * Tan * Aspect) * w, h + l.y / (l.z * Tan) * h, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float w = Screen.width / 2f, h = Screen.height / 2f;
			Vector3 l = new Vector3((s.x - w) / w * Tan * Aspect * s.z, (s.y - h) / h * Tan * s.z, s.z);
			return transform.position + transform.rotation * l;
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 far = ScreenToWorldPoint(new Vector3(s.x, s.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}
	}

	public class Collider : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isTrigger;
		/// <summary>
		/// The base collider's bounds are a zero-size point at the object's position, unlike Unity,
		/// where a collider's bounds enclose its shape.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// The box's corners through the transform, enclosed by an axis-aligned box.
		public override Bounds bounds
		{
			get
			{
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 c = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
					b.Encapsulate(transform.TransformPoint(c));
				}
				return b;
			}
		}
	}

	public class MeshCollider : Collider
	{
		// There are no meshes: the host gives the world bounds the mesh would have.
		public Bounds meshBounds;
		public override Bounds bounds { get { return meshBounds; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		internal static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject g in Engine.objects.ToArray())
				if (g.activeInHierarchy)
					foreach (Collider c in g.components.OfType<Collider>().ToArray())
						if (c.enabled && !c.destroyed) yield return c;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray, out hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(new Ray(origin, direction), out hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask); }
		/// <summary>
		/// Tests each collider's world bounds box rather than its shape, unlike Unity, so a rotated
		/// or round collider is hit wherever its enclosing box is; the nearest entry distance wins.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float d = c.bounds.Enter(ray);
				if (d < 0 || d > best) continue;
				best = d;
				found = true;
				hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
			}
			return found;
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are dropped, unlike Unity's texture, which keeps its size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Color color = Color.white;
		public Texture mainTexture;
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			foreach (KeyValuePair<string, float> p in source.floats) floats[p.Key] = p.Value;
		}
		public Material(string name) { this.name = name; }
		public void SetFloat(string property, float value) { floats[property] = value; }
	}

	public class Renderer : Component
	{
		bool isEnabled = true;
		Material instance;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public Material sharedMaterial;
		// The renderer's own copy of its material, made on first use, as Unity makes it.
		public Material material
		{
			get
			{
				if (instance == null) { instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material("Default-Material"); sharedMaterial = instance; }
				return instance;
			}
			set { instance = value; sharedMaterial = value; }
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		readonly Dictionary<int, float> weights = new Dictionary<int, float>();
		public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }
		public float GetBlendShapeWeight(int index) { float v; return weights.TryGetValue(index, out v) ? v : 0; }
	}

	public class Mesh : Object { }
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		bool playing;
		float playedFor, shotLeft;
		public bool isPlaying { get { return playing || shotLeft > 0; } }
		public void Play() { playing = clip != null; playedFor = 0; }
		public void Stop() { playing = false; shotLeft = 0; }
		/// <summary>
		/// volumeScale is ignored here; in Unity it scales the shot's loudness.
		/// </summary>
		public void PlayOneShot(AudioClip shot, float volumeScale = 1f) { if (shot != null) shotLeft = Math.Max(shotLeft, shot.length); }
		internal override void EngineUpdate(float dt)
		{
			shotLeft -= dt;
			playedFor += dt;
			if (playing && !loop && playedFor >= clip.length) playing = false;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public int particleCount { get; private set; }
		/// <summary>
		/// Play emits nothing and particles never expire, unlike Unity's system, which emits over
		/// time; particleCount changes only through Emit and Clear.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { particleCount = 0; }
		public void Emit(int count) { particleCount += count; }
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	// There are no clips: the animator keeps its parameters and the state it was told to play.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		string state = "";
		public float speed = 1f;
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void Play(string stateName) { state = stateName; }
		/// <summary>
		/// Switches at once with no blend over transitionDuration, unlike Unity.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
		public void StopPlayback() { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state }; }
	}

	// There is no navmesh: while enabled the agent walks straight to its destination, turning to face its way.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 destination { get; private set; }
		bool hasPath;
		/// <summary>
		/// Always returns true, and the agent moves at constant speed with no acceleration or
		/// stopping distance, unlike Unity's agent, which eases and returns false when the request
		/// fails.
		/// </summary>
		public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
		internal override void EngineUpdate(float dt)
		{
			if (!hasPath) return;
			Vector3 to = destination - transform.position;
			float step = speed * dt;
			Vector3 flat = new Vector3(to.x, 0, to.z);
			if (flat.magnitude > 1e-4f) transform.rotation = Quaternion.LookRotation(flat, Vector3.up);
			if (to.magnitude <= step) { transform.position = destination; hasPath = false; }
			else transform.position = transform.position + to.normalized * step;
		}
	}
}
