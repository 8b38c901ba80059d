// Stands in for the Unity engine: time, screen, input, levels, logging, physics, camera, audio, animation, light,
// particles, coroutine yields and placeholder assets. Nothing is rendered; no collisions or forces are simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public sealed class Screen
	{
		/// <summary>
		/// These are plain writable fields here, which Game.start sets, while in Unity Screen.width
		/// and height are read-only and report the window.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
		public static bool showCursor = true;
	}

	public sealed class Input
	{
		public static Vector3 mousePosition { get { return Host.mousePosition; } }

		public static bool GetMouseButton(int button) { return Host.buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return Host.buttons[button] && !Host.previousButtons[button]; }
		public static bool GetMouseButtonUp(int button) { return !Host.buttons[button] && Host.previousButtons[button]; }

		public static float GetAxisRaw(string axisName)
		{
			float v;
			// An axis name never set gives 0 here, whereas Unity throws an ArgumentException for
			// an axis that is not set up.
			return Host.axes.TryGetValue(axisName, out v) ? v : 0;
		}
	}

	public sealed class Application
	{
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(int index) { Host.pendingLevel = index; }
	}

	public sealed class Debug
	{
		public static void Log(object message) { Host.write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.write("Error: " + message); }
		/// <summary>
		/// These draw nothing here; in Unity they draw lines in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void Break() { }
	}

	public sealed class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name) { }
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public sealed class Physics
	{
		// Each collider is a sphere round its object; the ground, the plane y = 0, is a collider too.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			Vector3 d = direction.normalized;
			hitInfo = new RaycastHit();
			float best = distance;
			bool found = false;
			if (d.y < 0 && origin.y >= 0 && -origin.y / d.y <= best) {
				best = -origin.y / d.y;
				hitInfo.collider = Host.ground;
				found = true;
			}
			foreach (GameObject go in Host.objects) {
				Collider c = go.collider;
				if (!c || !go.active || !go.inScene)
					continue;
				Vector3 m = origin - go.transform.position;
				float b = Vector3.Dot(m, d);
				float disc = b * b - (m.sqrMagnitude - c.size * c.size);
				float t = -b - (float) Math.Sqrt(Math.Max(disc, 0));
				if (disc >= 0 && t >= 0 && t < best) {
					best = t;
					hitInfo.collider = c;
					found = true;
				}
			}
			hitInfo.distance = best;
			hitInfo.point = origin + d * best;
			return found;
		}

		public static void IgnoreCollision(Collider collider1, Collider collider2) { }
	}

	public class Collider : Component
	{
		internal virtual float size { get { return 0.5f; } }
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public bool isGrounded;
		public bool detectCollisions = true;

		internal override float size { get { return radius; } }

		// Moves its transform and stops at the ground.
		public void Move(Vector3 motion)
		{
			// Only the ground plane stops the move here. Unity's Move also collides and slides
			// against other colliders and returns CollisionFlags, which this void version does
			// not.
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			if (isGrounded)
				p.y = 0;
			transform.position = p;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool detectCollisions = true;

		public void AddForce(Vector3 force) { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get {
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}

		private float halfHeight { get { return (float) Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		private float aspect { get { return (float) Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(Screen.width / 2f * (1 + local.x / (local.z * halfHeight * aspect)),
			                   Screen.height / 2f * (1 + local.y / (local.z * halfHeight)), local.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 s = WorldToScreenPoint(p);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 local = new Vector3((s.x / (Screen.width / 2f) - 1) * s.z * halfHeight * aspect,
			                            (s.y / (Screen.height / 2f) - 1) * s.z * halfHeight, s.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			return new Ray(near, near - transform.position);
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class ParticleEmitter : Component
	{
		public int particleCount;

		public void Emit() { particleCount++; }
	}

	// While it plays, its time runs with the frames.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float time;
		public float volume = 1;
		public float pitch = 1;
		public bool isPlaying;

		public void Play() { if (isPlaying) time = 0; isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; time = 0; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class Font : Object { }

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public string name;
		public int layer;
		public WrapMode wrapMode;
		public float speed = 1;
		public float normalizedTime;
		public bool enabled;
		public List<Transform> mixingTransforms = new List<Transform>();

		public void AddMixingTransform(Transform mix) { mixingTransforms.Add(mix); }
	}

	// Keeps which clip of each layer plays.
	public class Animation : Behaviour
	{
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get {
				AnimationState s;
				if (!states.TryGetValue(name, out s))
					states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			foreach (AnimationState other in states.Values) {
				if (other.layer == s.layer)
					other.enabled = false;
			}
			s.enabled = true;
			s.normalizedTime = 0;
			// Returns true even with no such clip, where Unity returns false.
			return true;
		}

		public void CrossFade(string animation)
		{
			// Switches at once without blending, unlike Unity's CrossFade, which fades over 0.3
			// seconds by default.
			if (!IsPlaying(animation))
				Play(animation);
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values)
				s.enabled = false;
		}

		public void Stop(string name) { this[name].enabled = false; }

		public bool IsPlaying(string name) { return this[name].enabled; }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal double resumeAt;
		internal int last;
		internal Coroutine waitFor;
		internal bool done;
	}
}
