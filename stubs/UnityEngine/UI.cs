// Stand-in for the Unity engine's UI: images, texts and buttons that draw nothing.
using System.Collections.Generic;

namespace UnityEngine.Events {

	public delegate void UnityAction();

	public class UnityEvent {
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
	}

	public class Text : Behaviour {
		public string text;
		public Color color = Color.white;
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
