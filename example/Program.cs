/*
 * Drives the scene from standard input. Main builds the scene with the mission and player level
 * taken from the arguments (0 and 1 when absent) and runs one frame so every Start has run. It
 * then hands each non-empty line to Command and prints Status after it. Only wait advances game
 * time: move, attack, jump, eat and ally set input or press a button at once, and their effects
 * show as later frames run. Click presses a button as the UI would, but only when the button is
 * shown and interactable.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Plays the scene from typed commands, one a line, and prints the player's status after each:
/// move H V, wait S, attack, jump, eat, ally, look.
/// </summary>
public static class Program {

	public static void Main(string[] args) {
		Scene.Build(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 1 ? int.Parse(args[1]) : 1);
		// One frame of 0.02 s: every Start runs, and MainConroller's Start initialises the player
		// before the first status line is printed.
		Engine.Run(Time.fixedDeltaTime);
		Status();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			// A number that fails to parse, or a missing word as in "move 1", prints bad command;
			// the loop goes on and the status still prints.
			try {
				Command(w);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine("bad command: " + line);
			}
			Status();
		}
	}

	static void Command(string[] w) {
		PlayerController pc = PlayerController.Instance;
		switch (w[0]) {
		case "move":
			CrossPlatformInputManager.SetAxis("Horizontal", Number(w[1]));
			CrossPlatformInputManager.SetAxis("Vertical", Number(w[2]));
			break;
		case "wait":
			Engine.Run(Number(w[1]));
			break;
		case "attack":
			Click(pc.attack_button.button);
			break;
		case "jump":
			Click(pc.jump_button.button);
			break;
		case "eat":
			Click(pc.btn_eat_image.GetComponent<Button>());
			break;
		case "ally":
			Click(pc.btn_ally_image.GetComponent<Button>());
			break;
		case "look":
			foreach (MonoBehaviour m in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(m => m is IInterractable))
				Console.WriteLine(m.name + " " + ((IInterractable)m).interractale_type + " " + m.transform.position);
			break;
		default:
			Console.WriteLine("unknown command: " + w[0]);
			break;
		}
	}

	static float Number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Click(Button button) {
		if (!button.gameObject.activeSelf || !button.interactable)
			Console.WriteLine(button.name + " is not available");
		else
			button.onClick.Invoke();
	}

	static void Status() {
		PlayerController pc = PlayerController.Instance;
		PopupInfo popup = MainConroller.Instance.popup;
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
			"t={0:0.00} pos={1} health={2} energy={3} hunger={4} water={5} level={6} eat={7} ally={8} popup={9} lose={10} win={11}",
			Time.time, pc.position, Stat(StatType.health), Stat(StatType.energy), Stat(StatType.hunger), Stat(StatType.water),
			StaticData.PlayerLevel, Icon(pc.btn_eat_image), Icon(pc.btn_ally_image),
			popup.gameObject.activeSelf ? "\"" + popup.label.text + "\"" : "off",
			OnOff(MainConroller.Instance.lose_screen), OnOff(MainConroller.Instance.task_controller.win_screen)));
	}

	static string Stat(StatType type) {
		PlayerStats stats = PlayerController.Instance.Stats;
		return stats[type] + "/" + stats.GetMaxValue(type);
	}

	static string Icon(Image button) {
		return button.gameObject.activeSelf ? button.sprite.name : "off";
	}

	static string OnOff(GameObject screen) {
		return screen.activeSelf ? "on" : "off";
	}
}
