using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// After each click the button is not interactable for cd seconds, while its image fills down
/// from 1 to 0.
/// </summary>
public class CD_Button : MonoBehaviour {

	public Button button;
	public Image image;

	private float cd;

	public void Init(float cd) {
		this.cd = cd;
		button.onClick.AddListener(() => StartCoroutine("cr_Cooldown"));
	}

	IEnumerator cr_Cooldown() {
		button.interactable = false;
		float t = cd;
		while (t > 0) {
			image.fillAmount = t / cd;
			yield return null;
			t -= Time.deltaTime;
		}
		image.fillAmount = 0;
		button.interactable = true;
	}
}
