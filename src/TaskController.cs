using UnityEngine;

/// <summary>
/// Ends a mission: the win screen shows and the game pauses.
/// </summary>
public class TaskController : MonoBehaviour {

	public GameObject win_screen;
	// How many quest items the mission needs eaten.
	public int quest_items = 1;

	private int eated = 0;

	public void CompleteMission() {
		win_screen.SetActive(true);
		MainConroller.Instance.Pause();
	}

	public void ItemEated(Food food) {
		eated++;
		if (eated >= quest_items)
			CompleteMission();
	}
}
