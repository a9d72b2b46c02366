// Stand-in for Unity's built-in components (UnityEngine): Camera (perspective projection),
// colliders with Physics (raycasts and trigger/collision messages on bounds), Rigidbody,
// renderers, Animator (states with a length and animation events, triggers, the IK pass),
// AudioSource and AudioListener (each sound played is printed), ParticleSystem, Projector and
// Handheld (a movie is printed). Nothing is drawn. Not Unity's code: written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60.0f;
		public float nearClipPlane = 0.3f;
		public bool orthographic;
		public float orthographicSize = 5.0f;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				foreach (Camera c in Object.FindObjectsOfType<Camera>())
				{
					if (c.enabled && c.tag == "MainCamera")
					{
						return c;
					}
				}
				return null;
			}
		}

		public int pixelWidth
		{
			get { return (int)(Screen.width * rect.width); }
		}

		public int pixelHeight
		{
			get { return (int)(Screen.height * rect.height); }
		}

		public float aspect
		{
			get { return (float)pixelWidth / pixelHeight; }
		}

		float HalfHeight(float distance)
		{
			return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(local.z);
			if (h == 0)
			{
				return new Vector3(pixelWidth * 0.5f, pixelHeight * 0.5f, local.z);
			}
			return new Vector3((local.x / (h * aspect) + 1) * 0.5f * pixelWidth, (local.y / h + 1) * 0.5f * pixelHeight, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			Vector3 local = new Vector3((position.x / pixelWidth * 2 - 1) * h * aspect, (position.y / pixelHeight * 2 - 1) * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1));
			return new Ray(near, far - near);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The world bounds: the local box turned and scaled with the object.
		public Bounds bounds
		{
			get
			{
				Vector3 e = Vector3.Scale(LocalSize(), transform.lossyScale) * 0.5f;
				Quaternion r = transform.rotation;
				Vector3 ex = Abs(r * new Vector3(e.x, 0, 0)) + Abs(r * new Vector3(0, e.y, 0)) + Abs(r * new Vector3(0, 0, e.z));
				return new Bounds(transform.TransformPoint(LocalCenter()), ex * 2);
			}
		}

		static Vector3 Abs(Vector3 v)
		{
			return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z));
		}

		internal virtual Vector3 LocalCenter()
		{
			return Vector3.zero;
		}

		internal virtual Vector3 LocalSize()
		{
			return Vector3.one;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Vector3 LocalCenter()
		{
			return center;
		}

		internal override Vector3 LocalSize()
		{
			return size;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Vector3 LocalCenter()
		{
			return center;
		}

		internal override Vector3 LocalSize()
		{
			return Vector3.one * radius * 2;
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2.0f;
		public int direction = 1;

		internal override Vector3 LocalCenter()
		{
			return center;
		}

		internal override Vector3 LocalSize()
		{
			Vector3 s = Vector3.one * radius * 2;
			s[direction] = Mathf.Max(height, radius * 2);
			return s;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public bool useGravity = true;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	// Raycasts against collider bounds; moves rigidbodies; sends OnTriggerEnter or
	// OnCollisionEnter when two colliders' bounds start to overlap.
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (c.enabled)
				{
					list.Add(c);
				}
			}
			return list;
		}

		// The nearest collider on the ray.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
			{
				float d;
				// The ray is tested against each collider's axis-aligned bounds, so spheres and
				// capsules are hit at their box corners, unlike Unity, which tests the true shape.
				if (c.bounds.IntersectRay(ray, out d))
				{
					RaycastHit hit = new RaycastHit();
					hit.collider = c;
					hit.distance = d;
					hit.point = ray.GetPoint(d);
					hits.Add(hit);
				}
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}

		internal static void Step(float dt)
		{
			// Bodies move only by velocity and gravity and pass through one another, unlike Unity,
			// which pushes colliding rigidbodies apart.
			foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>())
			{
				if (r.useGravity)
				{
					r.velocity += gravity * dt;
				}
				r.transform.position += r.velocity * dt;
			}
			List<Collider> colliders = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !a.bounds.Intersects(b.bounds))
					{
						continue;
					}
					now.Add((a, b));
					// Any newly overlapping pair gets a message, with no rigidbody needed and no
					// stay or exit message, unlike Unity, which needs a rigidbody on one of the
					// two.
					if (!s_touching.Contains((a, b)))
					{
						Touch(a, b);
						Touch(b, a);
					}
				}
			}
			s_touching.Clear();
			s_touching.UnionWith(now);
		}

		static void Touch(Collider self, Collider other)
		{
			if (self == null || other == null)
			{
				return;
			}
			if (self.isTrigger || other.isTrigger)
			{
				self.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
				return;
			}
			Collision collision = new Collision();
			collision.collider = other;
			ContactPoint contact = new ContactPoint();
			// The contact is the midpoint of the two bounds' centres, not a point on a surface as
			// in Unity.
			contact.point = (self.bounds.center + other.bounds.center) * 0.5f;
			contact.normal = (self.bounds.center - other.bounds.center).normalized;
			collision.contacts = new ContactPoint[] { contact };
			self.gameObject.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
		}

		internal static void Clear()
		{
			s_touching.Clear();
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_shared;
		Material m_instance;
		Renderer m_owner;

		// As in Unity, the first use makes this renderer's own copy of its material.
		public Material material
		{
			get
			{
				if (m_instance == null || !ReferenceEquals(m_owner, this))
				{
					m_instance = m_shared == null ? new Material(Color.white) : new Material(m_shared);
					m_owner = this;
				}
				return m_instance;
			}
			set
			{
				m_shared = value;
				m_instance = value;
				m_owner = this;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Projector : Behaviour
	{
	}

	// An animator state as the host defines it from a clip: its length, whether it loops, and
	// its animation events (a time and a method to call).
	public class AnimatorState
	{
		public string name;
		public float length = 1.0f;
		public bool loop;
		public readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();

		public AnimatorState Event(float time, string method)
		{
			events.Add(new KeyValuePair<float, string>(time, method));
			return this;
		}
	}

	public struct AnimatorStateInfo
	{
		internal string m_name;

		public bool IsName(string name)
		{
			return m_name == name;
		}
	}

	public enum AvatarIKGoal
	{
		LeftFoot,
		RightFoot,
		LeftHand,
		RightHand
	}

	// Plays states by trigger: a trigger that names a state goes to it on the next update; a
	// state that doesn't loop goes on to the first state at its end.
	// Each update ends with the IK pass: OnAnimatorIK on the object's scripts.
	public class Animator : Behaviour
	{
		public float speed = 1.0f;
		public List<AnimatorState> states = new List<AnimatorState>();
		readonly HashSet<string> m_triggers = new HashSet<string>();
		readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
		readonly Dictionary<AvatarIKGoal, float> m_ikWeights = new Dictionary<AvatarIKGoal, float>();
		float m_lookAtWeight;
		bool m_ikPass;
		AnimatorState m_current;
		float m_time;

		public AnimatorState AddState(string name, float length, bool loop)
		{
			AnimatorState s = new AnimatorState();
			s.name = name;
			s.length = length;
			s.loop = loop;
			states.Add(s);
			return s;
		}

		AnimatorState State(string name)
		{
			return states.Find(s => s.name == name);
		}

		public void SetTrigger(string name)
		{
			m_triggers.Add(name);
		}

		public void ResetTrigger(string name)
		{
			m_triggers.Remove(name);
		}

		public void SetBool(string name, bool value)
		{
			// Bools are kept but change no state here, unlike Unity, where parameters drive
			// transitions.
			m_bools[name] = value;
		}

		public void SetLookAtWeight(float weight)
		{
			if (InIKPass())
			{
				m_lookAtWeight = weight;
			}
		}

		public void SetIKPositionWeight(AvatarIKGoal goal, float value)
		{
			if (InIKPass())
			{
				m_ikWeights[goal] = value;
			}
		}

		// IK weights are taken only while the object's OnAnimatorIK runs; set elsewhere, they are
		// ignored with a warning.
		bool InIKPass()
		{
			if (!m_ikPass)
			{
				Debug.LogWarning("Animator on " + name + ": IK weights are set only in OnAnimatorIK");
			}
			return m_ikPass;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			if (m_current != null)
			{
				info.m_name = m_current.name;
			}
			return info;
		}

		internal void Advance(float dt)
		{
			if (!enabled || states.Count == 0)
			{
				return;
			}
			if (m_current == null)
			{
				Enter(states[0]);
			}
			foreach (string trigger in new List<string>(m_triggers))
			{
				AnimatorState s = State(trigger);
				if (s != null && s != m_current)
				{
					m_triggers.Remove(trigger);
					Enter(s);
					break;
				}
			}
			float before = m_time;
			m_time += dt * speed;
			AnimatorState state = m_current;
			foreach (KeyValuePair<float, string> e in state.events)
			{
				if (e.Key >= before && e.Key < m_time)
				{
					gameObject.SendMessage(e.Value, null, SendMessageOptions.DontRequireReceiver);
				}
			}
			if (m_current == state && m_time >= state.length)
			{
				if (state.loop)
				{
					m_time -= state.length;
				}
				else
				{
					// A state that does not loop goes back to the first state, where Unity holds
					// its last frame unless a transition leaves it.
					Enter(states[0]);
				}
			}
			m_ikPass = true;
			// OnAnimatorIK is sent on every update, where Unity sends it only for layers with IK
			// Pass on, and the weights move nothing here.
			gameObject.SendMessage("OnAnimatorIK", 0, SendMessageOptions.DontRequireReceiver);
			m_ikPass = false;
		}

		void Enter(AnimatorState s)
		{
			m_current = s;
			m_time = 0;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1.0f;
		float m_endTime = -1;

		public bool isPlaying
		{
			get { return m_endTime >= 0 && (loop || Time.realtimeSinceStartup < m_endTime); }
		}

		public void Play()
		{
			string name = clip == null ? "(no clip)" : clip.name;
			Engine.Print(loop ? "sound loop" : "sound", name + (pitch != 1.0f ? " pitch " + pitch.ToString("0.00") : ""));
			m_endTime = Time.realtimeSinceStartup + (clip == null ? 0 : clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch)));
		}

		public void Stop()
		{
			if (isPlaying && loop)
			{
				Engine.Print("sound stop", clip == null ? "(no clip)" : clip.name);
			}
			m_endTime = -1;
		}
	}

	public class AudioListener : Behaviour
	{
		/// <summary>
		/// Setting this pauses no source in this stub, unlike Unity.
		/// </summary>
		public static bool pause;
	}

	public class ParticleSystem : Component
	{
		public bool loop;
		public bool enableEmission = true;
		bool m_playing;

		public bool isPlaying
		{
			get { return m_playing; }
		}

		public void Play()
		{
			// isPlaying stays true once played, even when not looping, unlike Unity, where it ends
			// once the particles are gone.
			m_playing = true;
		}

		// Advances the particles by t seconds; nothing is drawn, so there is nothing to move.
		public void Simulate(float t, bool withChildren, bool restart)
		{
		}
	}

	public enum FullScreenMovieControlMode
	{
		CancelOnInput
	}

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			// Returns at once, where on a device Unity pauses the game until the movie ends.
			Engine.Print("movie", path);
			return true;
		}
	}
}
