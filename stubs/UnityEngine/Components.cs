// Stand-in for the Unity engine's physics body, sound, assets and attributes: no real physics or
// sound.
namespace UnityEngine {

	public enum ForceMode { Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;

		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force / mass; }

		// Each fixed step moves the body by its velocity under gravity, not below the ground at y = 0.
		internal void Step() {
			velocity.y -= 9.81f * Time.fixedDeltaTime;
			Vector3 p = transform.position + velocity * Time.fixedDeltaTime;
			if (p.y <= 0) {
				p.y = 0;
				velocity.y = 0;
			}
			transform.position = p;
		}
	}

	public class AudioSource : Behaviour {
		public bool mute;
		public float pitch = 1;
		public AudioClip clip;

		// Plays nothing; keeps the clip.
		public void PlayOneShot(AudioClip clip) { this.clip = clip; }
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Camera : Behaviour { }
	public struct LayerMask { }

	public class HeaderAttribute : System.Attribute {
		public HeaderAttribute(string header) { }
	}

	public static class Debug {
		public static void Log(object message) { System.Console.Error.WriteLine(message); }
	}
}
