using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Each frame reports every IInterractable that came within radius (enter) and every one that
/// left it or is gone (exit). Nothing is reported before Init.
/// </summary>
public class InterractableSercher : MonoBehaviour {

	public float radius = 3f;

	private Action<IInterractable> on_enter;
	private Action<IInterractable> on_exit;
	private List<IInterractable> inside = new List<IInterractable>();

	public void Init(Action<IInterractable> enter, Action<IInterractable> exit) {
		on_enter = enter;
		on_exit = exit;
	}

	void Update() {
		if (on_enter == null)
			return;
		List<IInterractable> near = FindObjectsOfType<MonoBehaviour>().OfType<IInterractable>()
			.Where(x => Vector3.Distance(transform.position, ((Component)x).transform.position) <= radius).ToList();

		foreach (IInterractable x in inside.Except(near).ToList()) {
			inside.Remove(x);
			on_exit(x);
		}
		foreach (IInterractable x in near.Except(inside).ToList()) {
			inside.Add(x);
			on_enter(x);
		}
	}
}
