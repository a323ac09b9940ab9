using UnityEngine;

/// <summary>
/// Plays the clip of the given name through source.
/// </summary>
public class Sounder : MonoBehaviour {

	#region Singltone

	static Sounder instance = null;

	public static Sounder Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<Sounder>();
			}
			return instance;
		}
	}

	#endregion

	public AudioSource source;
	public AudioClip[] clips;

	public void Play(string clip_name) {
		foreach (AudioClip clip in clips) {
			if (clip.name == clip_name)
				source.PlayOneShot(clip);
		}
	}
}
