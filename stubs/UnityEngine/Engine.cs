// Stand-in for the Unity engine's player loop and clock: frames of 0.02 s, no rendering.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1;
		public static float time;
		/// <summary>
		/// Fixed at 0.02 s in this stub, while Unity lets it be set.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		/// <summary>
		/// Every frame here lasts exactly 0.02 s times timeScale, while Unity's deltaTime is the
		/// measured time of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	/// <summary>
	/// The frame loop: Run plays seconds of frames, Clear empties the scene as loading one does.
	/// </summary>
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroy_queue = new List<Object>();
		internal static List<Routine> invokes = new List<Routine>();
		internal static int frame;

		public static void Clear() {
			foreach (GameObject o in objects)
				o.destroyed = true;
			objects.Clear();
			invokes.Clear();
			destroy_queue.Clear();
			Time.timeScale = 1;
			Time.time = 0;
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.axes.Clear();
		}

		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--)
				Frame();
		}

		static bool Live(Behaviour b) { return b.enabled && b.gameObject.activeSelf && !b.IsDestroyed(); }

		static void Each<T>(Action<T> act) where T : Behaviour {
			foreach (T b in Object.FindObjectsOfType<T>())
				if (Live(b))
					act(b);
		}

		// Behaviours created during this frame's Start wait for their own Start.
		static void Send(string method) {
			Each<MonoBehaviour>(m => { if (m.started) Object.Call(m, method); });
		}

		static void Frame() {
			frame++;
			Each<MonoBehaviour>(m => { if (!m.started) { m.started = true; Object.Call(m, "Start"); } });
			if (Time.timeScale > 0) {
				Send("FixedUpdate");
				foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
					body.Step();
			}
			Send("Update");
			Each<Animator>(a => a.Step());
			Time.time += Time.deltaTime;
			foreach (Routine r in invokes.ToArray())
				if (Live(r.owner) && (r.wait -= Time.deltaTime) < 1e-4f) {
					invokes.Remove(r);
					Object.Call(r.owner, r.method);
				}
			if (Time.timeScale > 0)
				Each<MonoBehaviour>(m => {
					foreach (Routine r in m.routines.ToArray())
						if (m.routines.Contains(r) && r.stepped != frame && (r.wait -= Time.deltaTime) < 1e-4f && !r.Step())
							m.routines.Remove(r);
				});
			foreach (Object o in destroy_queue) {
				o.destroyed = true;
				objects.Remove(o as GameObject);
			}
			destroy_queue.Clear();
		}
	}
}
