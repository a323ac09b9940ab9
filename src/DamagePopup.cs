using System.Collections;
using UnityEngine;

/// <summary>
/// Flashes its object for show_time seconds each time the player is hit.
/// </summary>
public class DamagePopup : MonoBehaviour {

	public float show_time = 0.5f;

	public void Show() {
		gameObject.SetActive(true);
		StopAllCoroutines();
		StartCoroutine("cr_Hide");
	}

	IEnumerator cr_Hide() {
		yield return new WaitForSeconds(show_time);
		gameObject.SetActive(false);
	}
}
