// Stand-in for the Unity engine's services: Time, Application, Screen, Input, Camera, Debug,
// QualitySettings, plain physics (Rigidbody, colliders), audio, rendering and particles.
using System;
using System.IO;

namespace UnityEngine {

	/// <summary>A fixed simulated step of 1/60 s a frame.</summary>
	public static class Time {
		public static int frameCount { get; internal set; }
		public static float deltaTime { get { return 1f / 60; } }
		public static float time { get { return frameCount / 60f; } }
	}

	public enum SystemLanguage { English, Spanish, Catalan }

	public static class Application {
		public static int targetFrameRate = -1;

		/// <summary>From the environment's language: es Spanish, ca Catalan, else English.</summary>
		public static SystemLanguage systemLanguage {
			get {
				string lang = Environment.GetEnvironmentVariable("LC_ALL");
				if (string.IsNullOrEmpty(lang)) lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				if (lang.StartsWith("es")) return SystemLanguage.Spanish;
				if (lang.StartsWith("ca")) return SystemLanguage.Catalan;
				return SystemLanguage.English;
			}
		}

		/// <summary>The folder named by PERSISTENT_DATA_PATH, else ~/.goose-race.</summary>
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".goose-race");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// Only prints the address to the console, where Unity opens it in the system's browser or
		/// handler.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void LoadLevel(string name) { Engine.RequestLoad(name); }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		/// <summary>
		/// Returns nothing, unlike Unity, which returns an AsyncOperation for tracking the load.
		/// </summary>
		public static void LoadLevelAsync(string levelName) { Engine.RequestLoad(levelName); }
	}

	public static class QualitySettings {
		static int level;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1920 by 1080, unlike Unity, which reports the real size of the window or device
		/// screen.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
	}

	/// <summary>Set by the host in place of the device's fingers and accelerometer.</summary>
	public static class Input {
		public static Touch[] touches { get; set; } = new Touch[0];
		public static Vector3 acceleration { get; set; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	/// <summary>One fixed orthographic mapping between screen pixels and the world.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 12;

		public static Camera main {
			get {
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		float PixelsPerUnit { get { return Screen.height / 2f / orthographicSize; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit + c.x, (p.y - Screen.height / 2f) / PixelsPerUnit + c.y, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public enum ForceMode { Impulse }

	public class Collision { }

	public class Collider : Behaviour {
		public bool isTrigger;
	}

	public class Collider2D : Behaviour { }

	/// <summary>
	/// Plain physics for a unit cube: gravity along +z toward the board plane z = 0, bounces that
	/// call OnCollisionEnter, drag and friction, and sleep on its nearest face once slow.
	/// </summary>
	public class Rigidbody : Component {
		const float gravity = 30, friction = 3;
		bool kinematic, sleeping;
		public float maxAngularVelocity = 7;
		public Vector3 velocity;
		public Vector3 angularVelocity;

		public bool isKinematic {
			get { return kinematic; }
			set {
				kinematic = value;
				sleeping = false;
				velocity = angularVelocity = Vector3.zero;
			}
		}

		/// <summary>
		/// Ignores the mode and adds the force straight to velocity, as an impulse on a mass of 1,
		/// where Unity divides an impulse by the body's mass.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) {
			velocity += force;
			sleeping = false;
		}

		public void AddTorque(Vector3 torque, ForceMode mode) {
			// Scales by a fixed 6 and ignores the mode, where Unity applies the body's inertia
			// tensor.
			angularVelocity += torque * 6;
			sleeping = false;
		}

		public bool IsSleeping() { return sleeping; }

		internal static void Simulate() {
			foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody)))
				if (!body.kinematic && !body.sleeping) body.Step(Time.deltaTime);
		}

		void Step(float dt) {
			Transform t = transform;
			velocity.z += gravity * dt;
			velocity *= 1 - 0.05f * dt;
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity * (maxAngularVelocity / angularVelocity.magnitude);
			Vector3 p = t.position + velocity * dt;
			if (angularVelocity.magnitude > 0)
				t.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * 57.29578f, angularVelocity) * t.rotation;
			float ground = -0.5f * t.localScale.z;
			// Only the board plane stops the body: it passes through other bodies and colliders,
			// which Unity's physics would hit.
			if (p.z >= ground) {
				p.z = ground;
				if (velocity.z > 2) {
					velocity = new Vector3(velocity.x * 0.7f, velocity.y * 0.7f, -velocity.z * 0.3f);
					angularVelocity *= 0.7f;
					// Only bounces faster than 2 raise OnCollisionEnter, each with an empty
					// Collision, where Unity fills in the other collider and the contacts.
					foreach (Component c in gameObject.components.ToArray())
						if (c is MonoBehaviour) Engine.Send(c, "OnCollisionEnter", new Collision());
				} else {
					float keep = Math.Max(0, 1 - friction * dt);
					velocity = new Vector3(velocity.x * keep, velocity.y * keep, 0);
					angularVelocity *= keep;
				}
				if (velocity.magnitude < 0.3f && angularVelocity.magnitude < 0.5f) Settle();
			}
			t.position = p;
		}

		/// <summary>Tips the body onto the face nearest the board and puts it to sleep.</summary>
		void Settle() {
			Quaternion r = transform.rotation;
			Vector3 down = new Vector3(0, 0, 1), best = down;
			float bestDot = -2;
			foreach (Vector3 axis in new[] { Vector3.right, -Vector3.right, Vector3.up, -Vector3.up, down, -down }) {
				Vector3 world = r * axis;
				if (Vector3.Dot(world, down) > bestDot) {
					bestDot = Vector3.Dot(world, down);
					best = world;
				}
			}
			transform.rotation = Quaternion.FromToRotation(best, down) * r;
			velocity = angularVelocity = Vector3.zero;
			sleeping = true;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		/// <summary>True once anything was played: the stand-in has no playback to end.</summary>
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void PlayOneShot(AudioClip clip, float volumeScale) { isPlaying = true; }
	}

	public class Sprite : Object { }

	public class Material : Object {
		public Color color = Color.white;
		internal Renderer owner;
	}

	public class Renderer : Component {
		Material own;
		public string sortingLayerName = "Default";

		/// <summary>Each renderer's own material, made on first use as the engine does.</summary>
		public Material material {
			get {
				if (own == null || own.owner != this) own = new Material { color = own == null ? Color.white : own.color, owner = this };
				return own;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
	}

	public class ParticleSystem : Component { }

	public class ParticleAnimator : Component { }

	public class ParticleEmitter : Component {
		public bool emit;
	}

	public class Canvas : Behaviour {
		public float scaleFactor = 1;
		public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
	}
}
