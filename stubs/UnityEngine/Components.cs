// Stand-in for Unity's built-in components: Camera projection and Physics.Raycast against box colliders
// behave; renderers, animators, audio, particles and bodies only keep their values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public RenderTexture targetTexture;
		public int depth;

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public float pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public float pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public float aspect { get { return pixelWidth / pixelHeight; } }

		float HalfHeight(float distance)
		{
			return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * distance;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(local.z);
			if (h == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(0.5f + local.x / (h * aspect) * 0.5f, 0.5f + local.y / h * 0.5f, local.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
		}
		public void Render() { }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		internal virtual bool Raycast(Ray ray, float maxDistance, out RaycastHit hit) { hit = default(RaycastHit); return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size)); } }

		internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			// Into the box's own space, where it is axis-aligned.
			Vector3 o = transform.InverseTransformPoint(ray.origin);
			Vector3 far = transform.InverseTransformPoint(ray.origin + ray.direction);
			Vector3 d = far - o;
			Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
				tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
			}
			if (tmax < tmin || tmax < 0f) return false;
			float t = tmin >= 0f ? tmin : 0f;
			if (t > maxDistance) return false;
			hit = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = this };
			return true;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			var ray = new Ray(origin, direction);
			hitInfo = default(RaycastHit);
			bool any = false;
			foreach (GameObject go in UnityHost.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>())
					if (c.enabled && c.Raycast(ray, maxDistance, out RaycastHit h) && (!any || h.distance < hitInfo.distance))
					{
						hitInfo = h;
						any = true;
					}
			}
			return any;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, float.PositiveInfinity); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float mass { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public Vector3 lastForce { get; private set; }
		public void AddForce(Vector3 force) { lastForce = force; }
		public void AddRelativeForce(Vector3 force) { lastForce = transform.TransformDirection(force); }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			lastForce = (transform.position - explosionPosition).normalized * explosionForce;
		}
	}

	public class Renderer : Component
	{
		Material m_Material;
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }
		public Material[] sharedMaterials { get; set; } = new Material[0];
		/// <summary>Like Unity, the first read makes an instance of the shared material for this renderer.</summary>
		public Material material
		{
			get { if (m_Material == null && sharedMaterial != null) m_Material = new Material(sharedMaterial); return m_Material ?? sharedMaterial; }
			set { m_Material = value; sharedMaterial = value; }
		}
		public string sortingLayerName { get; set; } = "Default";
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}
	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}
	public sealed class TextMesh : Component
	{
		public string text = string.Empty;
		public Font font;
	}
	public sealed class Canvas : Behaviour { }
	public sealed class CanvasRenderer : Component
	{
		readonly List<Material> m_Materials = new List<Material>();
		public Mesh mesh { get; private set; }
		public int materialCount { get { return m_Materials.Count; } set { while (m_Materials.Count < value) m_Materials.Add(null); if (m_Materials.Count > value) m_Materials.RemoveRange(value, m_Materials.Count - value); } }
		public void SetMaterial(Material material, int index) { if (index >= m_Materials.Count) materialCount = index + 1; m_Materials[index] = material; }
		public void SetMaterial(Material material, Texture texture) { SetMaterial(material, 0); }
		public void SetMesh(Mesh mesh) { this.mesh = mesh; }
		public void Clear() { mesh = null; m_Materials.Clear(); }
	}
	public sealed class Cloth : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public float emissionRate { get; set; } = 10f;
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public int particleCount { get { return isPlaying ? 1 : 0; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { isPlaying = false; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public bool IsAlive() { return isPlaying; }
		public bool IsAlive(bool withChildren) { return isPlaying; }
		public void Simulate(float t) { }
		public void Simulate(float t, bool withChildren) { }
		public void Simulate(float t, bool withChildren, bool restart) { }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1f;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public struct AnimatorStateInfo
	{
		public int shortNameHash { get; internal set; }
	}

	/// <summary>Remembers the last state played and the triggers set.</summary>
	public sealed class Animator : Behaviour
	{
		public string currentState { get; private set; }
		public readonly List<int> triggers = new List<int>();
		static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();
		public static int StringToHash(string name) { unchecked { int h = 17; foreach (char c in name) h = h * 31 + c; s_Names[h] = name; return h; } }
		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }
		public void Play(int stateNameHash, int layer, float normalizedTime) { s_Names.TryGetValue(stateNameHash, out string name); currentState = name; }
		public void CrossFade(string stateName, float transitionDuration) { currentState = stateName; }
		public void SetTrigger(string name) { triggers.Add(StringToHash(name)); }
		public void SetTrigger(int id) { triggers.Add(id); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { shortNameHash = currentState == null ? 0 : StringToHash(currentState) };
		}
	}

	public enum QueueMode { CompleteOthers, PlayNow }

	public sealed class AnimationState
	{
		public string name { get; internal set; }
		public float length { get; set; } = 1f;
		public float speed { get; set; } = 1f;
		public float time { get; set; }
	}

	/// <summary>Remembers the clip played; clips are added by name as they are asked for.</summary>
	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		public string clip = "default";
		public string playing { get; private set; }
		public bool isPlaying { get { return playing != null; } }
		public AnimationState this[string name]
		{
			get
			{
				if (!m_States.TryGetValue(name, out AnimationState s)) m_States[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool Play() { return Play(clip); }
		public bool Play(string animation) { playing = animation; this[animation].time = 0f; return true; }
		public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return this[animation]; }
		public void Stop() { playing = null; }
	}
}
