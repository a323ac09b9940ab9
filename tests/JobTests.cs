/*
 * Drives whole game scenes through the stub engine. Start builds a mission and level with
 * Scene.Build, Move sets the joystick axes through CrossPlatformInputManager, and Engine.Run
 * advances the frame loop for a given number of seconds. The helpers are shared with RuleTests
 * through using static. Test parallelization is turned off because the scene, the Instance
 * singletons and StaticData are all reached through static members that every test rebuilds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, each through the start's scene and the frame loop.
public class JobTests {

	/// <summary>
	/// One fixed step runs the freshly built scene's first frame before PlayerController.Instance
	/// is read.
	/// </summary>
	internal static PlayerController Start(int mission = 0, int level = 1) {
		Scene.Build(mission, level);
		Engine.Run(Time.fixedDeltaTime);
		return PlayerController.Instance;
	}

	/// <summary>
	/// The axes stay set after the call, so Move(0, 0, 0) releases the joystick without advancing
	/// time.
	/// </summary>
	internal static void Move(float h, float v, float seconds) {
		CrossPlatformInputManager.SetAxis("Horizontal", h);
		CrossPlatformInputManager.SetAxis("Vertical", v);
		Engine.Run(seconds);
	}

	/// <summary>
	/// Invoking onClick directly would fire even on a hidden button, so visibility is checked
	/// first.
	/// </summary>
	internal static void Click(Image button) {
		Assert.True(button.gameObject.activeSelf);
		button.GetComponent<Button>().onClick.Invoke();
	}

	/// <summary>
	/// First throws if no active NPCBehaviour has that name.
	/// </summary>
	internal static NPCBehaviour Wolf(string name = "Wolf") {
		return Object.FindObjectsOfType<NPCBehaviour>().First(n => n.name == name);
	}

	// Walks up to the wolf's spawn and plays on until the wolf has closed in and bitten once.
	internal static NPCBehaviour MeetWolf(PlayerController pc) {
		int health = pc.Stats[StatType.health];
		Move(0, 1, 12);
		Move(0, 0, 0);
		for (int i = 0; i < 500 && pc.Stats[StatType.health] == health; i++)
			Engine.Run(Time.fixedDeltaTime);
		return Wolf();
	}

	// Steps back out of reach, waits there, and comes back.
	internal static void Reenter(float wait) {
		Move(0, -1, 3);
		Move(0, 0, wait);
		Move(0, 1, 1.2f);
		Move(0, 0, 0.1f);
	}

	static int Stat(StatType type) { return PlayerController.Instance.Stats[type]; }
	static string Played() { return Sounder.Instance.source.clip.name; }

	/// <summary>
	/// Level 3 gives maxima of 120. Pressing attack with no enemy near still puts the button on
	/// cooldown.
	/// </summary>
	[Fact]
	public void StartFillsStatsAndIndicators() {
		PlayerController pc = Start(0, 3);
		Assert.Equal(500, Stat(StatType.health));
		foreach (StatType t in new[] { StatType.energy, StatType.hunger, StatType.water })
			Assert.Equal(120, pc.Stats.GetMaxValue(t));
		Assert.Equal(120, Stat(StatType.water));
		Assert.Equal(1f, pc.hunger_indicator.image.fillAmount);
		pc.attack_button.button.onClick.Invoke();
		Assert.False(pc.attack_button.button.interactable);
	}

	[Fact]
	public void JoystickWalksTurnsAndDrivesTheAnimator() {
		PlayerController pc = Start();
		Move(0.5f, 1, 1);
		// FixedUpdate, which moves, comes before the first Update that reads the joystick.
		Assert.Equal(4.9f, pc.position.z, 3);
		Assert.Equal(0, pc.position.x, 3);
		Assert.False(pc.step_snd.mute);
		Assert.Equal(1.5f, pc.step_snd.pitch, 3);
		Assert.True(pc.anim.GetCurrentAnimatorStateInfo(0).IsName("Move"));
		Assert.Equal(1.2f, pc.anim.speed, 3);
		// After a second of turning right, pulling back ends at negative x, so the joystick steers
		// the heading rather than moving along world axes.
		Move(1, 0, 1);
		Move(0, -1, 1);
		Assert.True(pc.position.x < -1);
		Assert.Equal(0.1f, pc.step_snd.pitch, 3);
		Move(0, 0, 0.1f);
		Assert.True(pc.step_snd.mute);
		Assert.Equal(1f, pc.anim.speed);
	}

	/// <summary>
	/// 3.2 s at full stick costs 3 points and 2.2 s at half stick costs 1, while 0.5 s standing
	/// refills the remaining 4 to 100.
	/// </summary>
	[Fact]
	public void MovingDrainsEnergyAndStandingRefillsIt() {
		Start();
		Move(0, 1, 3.2f);
		Assert.Equal(97, Stat(StatType.energy));
		Move(0, 0.5f, 2.2f);
		Assert.Equal(96, Stat(StatType.energy));
		Move(0, 0, 0.5f);
		Assert.Equal(100, Stat(StatType.energy));
	}

	[Fact]
	public void HungerAndThirstFallAndStarvingCostsHealth() {
		PlayerController pc = Start();
		Move(0, 0, 10.05f);
		Assert.Equal(95, Stat(StatType.hunger));
		Assert.Equal(0.95f, pc.hunger_indicator.image.fillAmount, 3);
		Assert.Equal(98, Stat(StatType.water));
		pc.Stats[StatType.hunger] = 0;
		// At zero hunger, 2 s cost 5 health and turn the indicator red. With 5 health left, the
		// next 2 s end the game.
		Move(0, 0, 2);
		Assert.Equal(495, Stat(StatType.health));
		Assert.Equal(Color.red, pc.hunger_indicator.image.color);
		Assert.False(MainConroller.Instance.lose_screen.activeSelf);
		pc.Stats[StatType.health] = 5;
		Move(0, 0, 2);
		Assert.True(MainConroller.Instance.lose_screen.activeSelf);
	}

	[Fact]
	public void EatingSingleFoodAddsItAndCompletesMissionOne() {
		PlayerController pc = Start(1);
		pc.Stats[StatType.hunger] = 50;
		Move(0, 1, 2);
		Assert.Equal("eat", pc.btn_eat_image.sprite.name);
		int hunger = Stat(StatType.hunger);
		Click(pc.btn_eat_image);
		Assert.Equal(hunger + 20, Stat(StatType.hunger));
		Assert.Equal("eat", Played());
		Assert.False(pc.btn_eat_image.gameObject.activeSelf);
		Assert.True(MainConroller.Instance.task_controller.win_screen.activeSelf);
		// Destroy only queues the object, so the berries are gone only after one more frame.
		Engine.Run(Time.fixedDeltaTime);
		Assert.Null(GameObject.Find("Berries"));
	}

	[Fact]
	public void AttackHitsTheEnemyInRangeWithCooldown() {
		PlayerController pc = Start();
		NPCBehaviour wolf = MeetWolf(pc);
		pc.attack_button.button.onClick.Invoke();
		Assert.Equal(95, wolf.health);
		Assert.Equal("attack", Played());
		Assert.False(pc.attack_button.button.interactable);
		// The extra 0.1 s covers the fixed-step rounding of the cooldown.
		Engine.Run(pc.attack_cd + 0.1f);
		Assert.True(pc.attack_button.button.interactable);
	}

	[Fact]
	public void JumpRisesOnceUntilJumpCdHasPassed() {
		PlayerController pc = Start();
		pc.jump_button.button.onClick.Invoke();
		Assert.Equal("jump", Played());
		Engine.Run(0.3f);
		Assert.True(pc.position.y > 1);
		Assert.True(pc.anim.GetCurrentAnimatorStateInfo(0).IsName("Jump"));
		Engine.Run(1f);
		Assert.Equal(0, pc.position.y);
		pc.Jump();
		Engine.Run(0.3f);
		Assert.Equal(0, pc.position.y);
		Engine.Run(0.5f);
		pc.Jump();
		Engine.Run(0.3f);
		Assert.True(pc.position.y > 1);
	}

	[Fact]
	public void AllyIsRecruitedThenBreedsAHalfSizeBaby() {
		PlayerController pc = Start(0, 5);
		Move(0, 1, 10);
		Move(0, 0, 0.1f);
		Assert.Equal("ally", pc.btn_ally_image.sprite.name);
		Click(pc.btn_ally_image);
		Assert.True(Object.FindObjectOfType<Ally>().ally);
		Assert.Equal(1, StaticData.ally_info.AllyCount);
		// Leaving and coming back in reach is what switches the button from recruiting to
		// breeding.
		Reenter(0);
		Assert.Equal("baby", pc.btn_ally_image.sprite.name);
		Click(pc.btn_ally_image);
		Ally baby = GameObject.Find("Child").GetComponent<Ally>();
		Assert.True(baby.ally && baby.child_flag);
		Assert.Equal(0.5f, baby.transform.localScale.x);
		Assert.Equal(pc.position.x + 5, baby.transform.position.x);
		Assert.Equal(1, StaticData.ally_info.ChildCount);
		Assert.False(pc.btn_ally_image.gameObject.activeSelf);
	}

	[Fact]
	public void EnemyClosesInAndBites() {
		PlayerController pc = Start();
		NPCBehaviour reported = null;
		pc.OnAttackEnemy += (n) => reported = n;
		NPCBehaviour wolf = MeetWolf(pc);
		// A single bite costs 10 of the starting 500 health.
		Assert.Equal(490, Stat(StatType.health));
		Assert.Same(wolf, reported);
		Assert.True(pc.damage_popup.gameObject.activeSelf);
	}

	[Fact]
	public void DeathShowsLoseScreenPausesAndAsksForAnAd() {
		PlayerController pc = Start();
		// With exactly 10 health, one bite is enough to die.
		pc.Stats[StatType.health] = 10;
		MeetWolf(pc);
		Assert.True(MainConroller.Instance.lose_screen.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.True(GMHZ_Show.Instance.requests > 0);
	}

	[Fact]
	public void KillLevelsUpAndRefillsTheRaisedMaxima() {
		PlayerController pc = Start(5);
		NPCBehaviour wolf = MeetWolf(pc);
		pc.attack_button.button.onClick.Invoke();
		Assert.Equal(2, StaticData.PlayerLevel);
		Assert.Equal(110, pc.Stats.GetMaxValue(StatType.energy));
		Assert.Equal(110, Stat(StatType.hunger));
		Assert.Equal(500, pc.Stats.GetMaxValue(StatType.health));
		Assert.Equal(InterractableType.Food, wolf.interractale_type);
		Assert.Equal("eat", pc.btn_eat_image.sprite.name);
		Assert.True(pc.btn_eat_image.gameObject.activeSelf);
	}

	[Fact]
	public void QuestItemMissionStartsThereAndWinsWhenEaten() {
		Start(0);
		Assert.Null(GameObject.Find("QuestBerries"));
		// Mission 3 places the player at x = 30 beside the quest berries, so the eat button works
		// without any walking.
		PlayerController pc = Start(3);
		Assert.Equal(30, pc.position.x);
		Click(pc.btn_eat_image);
		Assert.True(MainConroller.Instance.task_controller.win_screen.activeSelf);
		Assert.Equal(0, Time.timeScale);

		// The quest wolf, 20 to the left of the spring, comes for the player once it is close.
		pc = Start(4);
		// The route goes 4 s forward, 1.43 s turning left and 1.5 s forward, then waits 4 s for
		// the wolf to come within reach of a single attack.
		Move(0, 1, 4);
		Move(-1, 0, 1.43f);
		Move(0, 1, 1.5f);
		Move(0, 0, 4);
		pc.attack_button.button.onClick.Invoke();
		Assert.True(MainConroller.Instance.task_controller.win_screen.activeSelf);
	}

	[Fact]
	public void BotsAreKeptHomeWhileThePlayerIsFar() {
		Start(4);
		Engine.Run(0.1f);
		NPCBehaviour wolf = Wolf(), quest = Wolf("QuestWolf");
		wolf.transform.position = new Vector3(0, 0, 40);
		quest.transform.position = new Vector3(-20, 0, 40);
		// One fixed step after both wolves are moved to z = 40, they are back at their home depths
		// of 70 and 20.
		Engine.Run(Time.fixedDeltaTime);
		Assert.Equal(70, wolf.transform.position.z);
		Assert.Equal(20, quest.transform.position.z);
	}

	[Fact]
	public void PopupShowsFadesAndHides() {
		Start();
		PopupInfo popup = MainConroller.Instance.popup;
		popup.Show("first");
		// Halfway through the fade the alpha is about 0.5. A second Show resets the text and alpha
		// and restarts the timing, so hiding waits a full show plus fade from then.
		Engine.Run(popup.show_time + popup.flash_time / 2);
		Assert.Equal(0.5f, popup.label.color.a, 1);
		popup.Show("second");
		Assert.Equal("second", popup.label.text);
		Assert.Equal(1, popup.label.color.a);
		Engine.Run(popup.show_time + popup.flash_time + 0.1f);
		Assert.False(popup.gameObject.activeSelf);
	}

	[Fact]
	public void PlayerStatsClampAndReport() {
		// The dictionary value is also the maximum, so adding 20 to 50 reports 50. Setting a
		// negative value clamps to 0, and decrementing at 0 stays at 0 but still reports.
		PlayerStats stats = new PlayerStats(new System.Collections.Generic.Dictionary<StatType, int> { { StatType.hunger, 50 } });
		int reported = -1;
		stats.OnValueChanged += (t, v) => reported = v;
		stats.AddValue(StatType.hunger, 20);
		Assert.Equal(50, reported);
		stats[StatType.hunger] = -5;
		Assert.Equal(0, stats.GetCurrentValue(StatType.hunger));
		stats.Decriment(StatType.hunger);
		Assert.Equal(0, reported);
		stats.SetMaxValue(StatType.hunger, 80);
		stats.SetCurrentValue(StatType.hunger, 90);
		Assert.Equal(80, reported);
		Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => stats[StatType.water]);
		// The fourth constructor argument becomes the water value.
		stats = new PlayerStats(500, 1, 2, 3);
		Assert.Equal(3, stats[StatType.water]);
	}
}
