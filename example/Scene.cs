/*
 * Build resets the engine and the cross-scene StaticData, then creates each object and sets its
 * components and fields as a scene file would, so the first frame's Start calls find everything
 * wired. Every UI piece is a plain object. Popups, the lose and win screens and the eat and ally
 * buttons begin inactive. Helpers at the end place objects and give them their food values and
 * animator states.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Lays out in code what the game's scene file holds. The player starts at the origin facing +Z,
/// with berries, a spring, a carcass, a puddle, a wild ally and the wolves' spawn ahead of it.
/// </summary>
public static class Scene {

	public static void Build(int mission, int level) {
		// Clear comes first so objects from an earlier build are marked destroyed; the static
		// fields set next would otherwise keep the previous run's level, experience and herd.
		Engine.Clear();
		StaticData.MissionLevel = mission;
		StaticData.PlayerLevel = level;
		StaticData.experience = 0;
		StaticData.ally_info = new AllyInfo();

		GameObject player = new GameObject("Player");
		PlayerController pc = player.AddComponent<PlayerController>();
		player.AddComponent<Rigidbody>();
		pc.base_speed = 5;
		pc.back_speed = 2;
		pc.rotation_speed = 90;
		pc.jumpForce = 5;
		pc.attack_cd = 1;
		pc.jump_cd = 1.5f;
		pc.inter_serch = player.AddComponent<InterractableSercher>();
		pc.step_snd = player.AddComponent<AudioSource>();
		pc.anim = player.AddComponent<Animator>();
		// Idle, added first, is the default state the others return to.
		pc.anim.AddState("Idle", null, 0);
		pc.anim.AddState("Move", "Moving", 0, new MotionSpeedSMB());
		pc.anim.AddState("Attack1", "Attack", 0.5f);
		pc.anim.AddState("Jump", "Jump", 0.8f);

		pc.attack_snd = New<AudioClip>("attack");
		pc.eat_snd = New<AudioClip>("eat");
		pc.drink_snd = New<AudioClip>("drink");
		pc.jump_snd = New<AudioClip>("jump");
		Sounder sounder = new GameObject("Sounder").AddComponent<Sounder>();
		sounder.source = sounder.gameObject.AddComponent<AudioSource>();
		// Sounder.Play matches clips by name, so these four names are the ones that can be played.
		sounder.clips = new AudioClip[] { pc.attack_snd, pc.eat_snd, pc.drink_snd, pc.jump_snd };

		pc.eat_spr = New<Sprite>("eat");
		pc.drink_spr = New<Sprite>("drink");
		pc.ally_spr = New<Sprite>("ally");
		pc.baby_spr = New<Sprite>("baby");
		pc.btn_eat_image = ButtonImage("EatButton", pc.Eat);
		pc.btn_ally_image = ButtonImage("AllyButton", pc.AddAlly);
		pc.attack_button = CooldownButton("AttackButton", pc.Attack);
		pc.jump_button = CooldownButton("JumpButton", pc.Jump);
		pc.hp_indicator = NewIndicator("HealthIndicator");
		pc.enrg_indicator = NewIndicator("EnergyIndicator");
		pc.hunger_indicator = NewIndicator("HungerIndicator");
		pc.water_indicator = NewIndicator("WaterIndicator");
		// Starts hidden; DamagePopup.Show activates it and hides it again after show_time.
		pc.damage_popup = Hidden("DamagePopup").AddComponent<DamagePopup>();

		MainConroller main = new GameObject("MainConroller").AddComponent<MainConroller>();
		main.popup = Hidden("Popup").AddComponent<PopupInfo>();
		main.popup.label = main.popup.gameObject.AddComponent<Text>();
		main.popup.show_time = 2;
		main.popup.flash_time = 1;
		main.lose_screen = Hidden("LoseScreen");
		main.task_controller = main.gameObject.AddComponent<TaskController>();
		main.task_controller.win_screen = Hidden("WinScreen");
		new GameObject("BotController").AddComponent<BotController>();

		NPCBehaviour wolf = NewWolf("Wolf");
		wolf.eatable_corpse = true;
		wolf.gameObject.AddComponent<ConfineBot>().canMoveWhenPlayerCloserThan = 20;
		// The wolf is a template: while inactive it gets no Start or Update from Engine, and
		// SpawnController makes the live copies from it.
		wolf.gameObject.SetActive(false);
		main.spawn_controller = main.gameObject.AddComponent<SpawnController>();
		main.spawn_controller.npc_prefab = wolf;
		// With one spawn point there is one wolf, at (0, 0, 70), beyond every food.
		main.spawn_controller.spawn_points = new Transform[] { At(new GameObject("WolfSpawn"), 0, 70) };

		// The foods lie in a line along +Z, at 10, 20, 30 and 40 units from the start.
		NewFood("Berries", FoodType.FoodSingle, 10, StatType.hunger, 20);
		NewFood("Spring", FoodType.WaterEndless, 20, StatType.water, 10);
		NewFood("Carcass", FoodType.FoodEndless, 30, StatType.hunger, 10);
		NewFood("Puddle", FoodType.WaterSingle, 40, StatType.water, 15);
		Ally ally = At(new GameObject("Ally"), 0, 50).gameObject.AddComponent<Ally>();
		// The copy taken here is made inactive and is what babies are made from; the original
		// stays in the scene as the wild ally.
		ally.prefab = Object.Instantiate(ally.gameObject);
		ally.prefab.SetActive(false);

		// Mission objects: each stays only on its own mission.
		GameObject item = NewFood("QuestBerries", FoodType.FoodSingle, 2, StatType.hunger, 20).gameObject;
		// At moves the berries from (0, 0, 2) to (30, 0, 2); StartPoint below sits at (30, 0, 0),
		// two units from them.
		At(item, 30, 2).gameObject.AddComponent<QuestItem>();
		item.AddComponent<DestroyIfLevelDoesntMatch>().levelNumber = 3;
		PlayerStartPosition start = item.AddComponent<PlayerStartPosition>();
		start.levelNumber = 3;
		start.startPosition = At(new GameObject("StartPoint"), 30, 0);

		NPCBehaviour quest_wolf = NewWolf("QuestWolf");
		At(quest_wolf.gameObject, -20, 20).gameObject.AddComponent<QuestItem>();
		// The quest wolf is placed directly rather than spawned, at (-20, 0, 20), and is kept only
		// on mission 4.
		quest_wolf.gameObject.AddComponent<NPCDontMove>().canMoveWhenPlayerCloserThan = 20;
		quest_wolf.gameObject.AddComponent<DestroyIfLevelDoesntMatch>().levelNumber = 4;

		// A 60-second timer, removed unless the mission is 5.
		Timer timer = new GameObject("Timer").AddComponent<Timer>();
		timer.levelNumber = 5;
		timer.seconds = 60;
		timer.timerText = new GameObject("TimerText").AddComponent<Text>();
		timer.gameObject.AddComponent<DestroyIfLevelDoesntMatch>().levelNumber = 5;
	}

	/// <summary>
	/// Assets are named because the scripts and Program find or print them by name.
	/// </summary>
	static T New<T>(string name) where T : Object, new() {
		T asset = new T();
		asset.name = name;
		return asset;
	}

	static Transform At(GameObject go, float x, float z) {
		go.transform.position = new Vector3(x, 0, z);
		return go.transform;
	}

	static GameObject Hidden(string name) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	// A button that shows only when it has something to offer, clicked as the scene's onClick would.
	static Image ButtonImage(string name, UnityAction click) {
		GameObject go = Hidden(name);
		go.AddComponent<Button>().onClick.AddListener(click);
		return go.AddComponent<Image>();
	}

	static CD_Button CooldownButton(string name, UnityAction click) {
		CD_Button cd = new GameObject(name).AddComponent<CD_Button>();
		cd.button = cd.gameObject.AddComponent<Button>();
		cd.button.onClick.AddListener(click);
		cd.image = cd.gameObject.AddComponent<Image>();
		return cd;
	}

	static Indicator NewIndicator(string name) {
		Indicator indicator = new GameObject(name).AddComponent<Indicator>();
		indicator.image = indicator.gameObject.AddComponent<Image>();
		return indicator;
	}

	static Food NewFood(string name, FoodType type, float z, StatType stat, int value) {
		Food food = At(new GameObject(name), 0, z).gameObject.AddComponent<Food>();
		food.TypeOfFood = type;
		food.values = new StatValuePair[] { new StatValuePair { type = stat, value = value } };
		return food;
	}

	/// <summary>
	/// A wolf's corpse is single food worth 40 hunger. Hit plays for 0.3 s on the DamageTaken
	/// trigger that TakeDamage sets, and Attack lasts 1 s.
	/// </summary>
	static NPCBehaviour NewWolf(string name) {
		NPCBehaviour wolf = new GameObject(name).AddComponent<NPCBehaviour>();
		wolf.TypeOfFood = FoodType.FoodSingle;
		wolf.values = new StatValuePair[] { new StatValuePair { type = StatType.hunger, value = 40 } };
		wolf.anim = wolf.gameObject.AddComponent<Animator>();
		wolf.anim.AddState("Idle", null, 0);
		wolf.anim.AddState("Attack", "Attack", 1, new NPCAttackSMB());
		wolf.anim.AddState("Hit", "DamageTaken", 0.3f);
		return wolf;
	}
}
