using UnityEngine;

/// <summary>
/// The scene's hub: starts the player and holds the controllers and screens the scripts reach.
/// </summary>
public class MainConroller : MonoBehaviour {

	#region Singltone

	static MainConroller instance = null;

	public static MainConroller Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<MainConroller>();
			}
			return instance;
		}
	}

	#endregion

	public SpawnController spawn_controller;
	public TaskController task_controller;
	public PopupInfo popup;
	public GameObject lose_screen;

	void Start() {
		PlayerController.Instance.Init();
	}

	public void Pause() {
		Time.timeScale = 0;
	}
}
