using UnityEngine;
using System;

/// <summary>
/// Spawns a copy of npc_prefab at each spawn point and reports each one's death.
/// </summary>
public class SpawnController : MonoBehaviour {

	public event Action<NPCBehaviour> OnDeath;

	public NPCBehaviour npc_prefab;
	public Transform[] spawn_points;

	void Start() {
		foreach (Transform point in spawn_points) {
			NPCBehaviour npc = Instantiate(npc_prefab);
			npc.transform.position = point.position;
			npc.Init();
			npc.OnDeath += (obj) => {
				if (OnDeath != null)
					OnDeath(obj);
			};
		}
	}
}
