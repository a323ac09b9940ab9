using UnityEngine;

/// <summary>
/// Completes the mission once quest_npcs quest NPCs are dead.
/// </summary>
public class BotController : MonoBehaviour {

	#region Singltone

	static BotController instance = null;

	public static BotController Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<BotController>();
			}
			return instance;
		}
	}

	#endregion

	public int quest_npcs = 1;

	private int killed = 0;

	public void OnNPCDie(NPCBehaviour npc) {
		killed++;
		if (killed >= quest_npcs)
			MainConroller.Instance.task_controller.CompleteMission();
	}
}
