using UnityEngine;

/// <summary>
/// An animal that can join the player's herd. child_flag marks a herd member that has bred, and
/// the babies themselves; prefab is what a baby is made from.
/// </summary>
public class Ally : MonoBehaviour, IInterractable {

	public bool ally;
	public bool child_flag;
	public GameObject prefab;

	public InterractableType interractale_type {
		get {
			return InterractableType.Ally;
		}
	}

	public void AddToHerd() {
		ally = true;
	}
}
