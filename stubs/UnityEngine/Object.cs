// Stand-in for the Unity engine's object model: scene objects, components and behaviours, with
// no rendering, real physics or sound. Only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public override string ToString() { return name; }

		// As in the engine, a destroyed object compares equal to null.
		internal virtual bool IsDestroyed() { return destroyed; }
		static bool Null(Object o) { return ReferenceEquals(o, null) || o.IsDestroyed(); }
		public static bool operator ==(Object a, Object b) { return Null(a) || Null(b) ? Null(a) && Null(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// The object leaves the scene at the end of the frame.
		public static void Destroy(Object o) { Engine.destroy_queue.Add(o); }

		/// <summary>
		/// Unlike Unity, the clone keeps the original's name with no (Clone) suffix, and objects
		/// parented to the original are not copied.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = src.Copy();
			return original is GameObject ? copy as T : (T)(Object)copy.components[src.components.IndexOf((Component)(Object)original)];
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object {
			// Only each object's own active flag is checked, unlike Unity, which also skips
			// objects under an inactive parent.
			return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();
		}

		// Calls a method without parameters by name, whatever its visibility.
		internal static object Call(object target, string method) {
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m.Invoke(target, null);
			}
			return null;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active && !destroyed; } }

		/// <summary>
		/// Unlike Unity, which runs Awake during AddComponent on an active object, this adds the
		/// component without calling anything.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public void SetActive(bool value) {
			active = value;
			if (!value)
				foreach (MonoBehaviour m in components.OfType<MonoBehaviour>())
					m.StopAllCoroutines();
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name); }

		/// <summary>
		/// A method that no component has is skipped silently, whereas Unity by default logs an
		/// error when there is no receiver.
		/// </summary>
		public void SendMessage(string method) {
			foreach (Component c in components.ToArray())
				Call(c, method);
		}

		// Copies the object and its components; references to the original or its components
		// point at the copy's own. The copy is active and in the scene.
		internal GameObject Copy() {
			GameObject go = (GameObject)MemberwiseClone();
			go.active = true;
			go.components = components.Select(c => c.Copy()).ToList();
			Dictionary<object, object> map = new Dictionary<object, object>();
			map[this] = go;
			for (int i = 0; i < components.Count; i++)
				map[components[i]] = go.components[i];
			foreach (Component c in go.components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue(c);
						if (v is Object && map.ContainsKey(v))
							f.SetValue(c, map[v]);
					}
			Engine.objects.Add(go);
			return go;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }

		internal override bool IsDestroyed() { return destroyed || gameObject.destroyed; }
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string method) { gameObject.SendMessage(method); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal List<Routine> routines = new List<Routine>();

		internal override Component Copy() {
			MonoBehaviour m = (MonoBehaviour)base.Copy();
			m.started = false;
			m.routines = new List<Routine>();
			return m;
		}

		public void StartCoroutine(string method) {
			StartCoroutine((IEnumerator)Call(this, method));
		}

		// Runs at once up to the first yield, as in the engine.
		public void StartCoroutine(IEnumerator routine) {
			Routine r = new Routine { it = routine };
			if (r.Step())
				routines.Add(r);
		}

		public void StopAllCoroutines() { routines.Clear(); }

		public void Invoke(string method, float time) { Engine.invokes.Add(new Routine { owner = this, method = method, wait = time }); }
	}

	internal class Routine {
		public IEnumerator it;
		public float wait;
		public MonoBehaviour owner;
		public string method;
		public int stepped;

		// Advances the routine; false once it has ended.
		public bool Step() {
			stepped = Engine.frame;
			if (!it.MoveNext())
				return false;
			WaitForSeconds w = it.Current as WaitForSeconds;
			wait = w == null ? 0 : w.seconds;
			return true;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		/// <summary>
		/// The parent is only stored. Unlike in Unity, moving the parent does not move this
		/// transform.
		/// </summary>
		public void SetParent(Transform p) { parent = p; }
		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
		public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }
	}
}
