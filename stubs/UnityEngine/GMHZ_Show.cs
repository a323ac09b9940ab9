// Stand-in for the ad service's interstitial: it counts the requests and shows nothing.
using UnityEngine;

public class GMHZ_Show : MonoBehaviour {

	static GMHZ_Show instance;

	public static GMHZ_Show Instance {
		get {
			if (instance == null)
				instance = FindObjectOfType<GMHZ_Show>();
			if (instance == null)
				instance = new GameObject("GMHZ_Show").AddComponent<GMHZ_Show>();
			return instance;
		}
	}

	public int requests;

	public void ShowNow() { requests++; }
}
