using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A stat bar: Value is the image's fill, 0..1. Panic tints it with panic_color.
/// </summary>
public class Indicator : MonoBehaviour {

	public Image image;
	public Color normal_color = Color.white;
	public Color panic_color = Color.red;

	public float Value {
		set {
			image.fillAmount = value;
		}
	}

	public bool Panic {
		set {
			image.color = value ? panic_color : normal_color;
		}
	}
}
