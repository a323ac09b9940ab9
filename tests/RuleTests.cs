/*
 * Groups the cases behind the jobs in JobTests, using its helpers through using static to build
 * scenes, steer the player and run frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static JobTests;

// The rules that the jobs rest on, related cases grouped.
public class RuleTests {

	[Fact]
	public void EatButtonAfterEachKindOfFood() {
		PlayerController pc = Start();
		GameObject button = pc.btn_eat_image.gameObject;
		Move(0, 1, 4);
		Move(0, 0, 0.1f);
		Assert.Equal("drink", pc.btn_eat_image.sprite.name);
		Click(pc.btn_eat_image);
		Assert.Equal("drink", Sounder.Instance.source.clip.name);
		Assert.True(button.activeSelf);
		Move(0, 1, 1);
		Assert.False(button.activeSelf);
		Move(0, 1, 1);
		Move(0, 0, 0.1f);
		Click(pc.btn_eat_image);
		Assert.False(button.activeSelf);
		Assert.NotNull(GameObject.Find("Carcass"));
		Move(0, 1, 2);
		Move(0, 0, 0.1f);
		Click(pc.btn_eat_image);
		Assert.False(button.activeSelf);
		Assert.False(MainConroller.Instance.task_controller.win_screen.activeSelf);

		pc = Start(2);
		Move(0, 1, 4);
		Move(0, 0, 0.1f);
		Click(pc.btn_eat_image);
		Assert.True(MainConroller.Instance.task_controller.win_screen.activeSelf);
	}

	[Fact]
	public void MissionDamageIs110AndDoublesSometimesFromLevel21() {
		foreach (int level in new[] { 20, 21 }) {
			PlayerController pc = Start(1, level);
			NPCBehaviour wolf = MeetWolf(pc);
			HashSet<int> hits = new HashSet<int>();
			for (int i = 0; i < 60; i++) {
				// Health is reset before each attack, so 1000 minus the remaining health is one
				// hit's damage and the wolf never dies.
				wolf.health = 1000;
				pc.Attack();
				hits.Add(1000 - wolf.health);
			}
			Assert.Equal(level == 20 ? new[] { 110 } : new[] { 110, 220 }, new SortedSet<int>(hits));
		}
	}

	[Fact]
	public void BreedingIsGatedByLevelAndTheRefusalPopupThrottled() {
		PlayerController pc = Start(0, 1);
		PopupInfo popup = MainConroller.Instance.popup;
		Move(0, 1, 10);
		Move(0, 0, 0.1f);
		Click(pc.btn_ally_image);
		Reenter(0);
		Assert.False(pc.btn_ally_image.gameObject.activeSelf);
		// Once the popup has hidden, a re-entry about 8 s after the refusal shows nothing. One
		// after a 7 s wait away shows the refusal again.
		Assert.Equal("You must be at lest level 5 to breed", popup.label.text);
		Move(0, 0, 4);
		Assert.False(popup.gameObject.activeSelf);
		Reenter(0);
		Assert.False(popup.gameObject.activeSelf);
		Reenter(7);
		Assert.True(popup.gameObject.activeSelf);
	}


	[Fact]
	public void TimerCountsWholeSecondsAndAddTimeExtendsIt() {
		// Scene.Build is called without Start's extra step. 2.5 minus 1 gives 1.5, AddTime(1)
		// makes 2.5, two more seconds give 0.5, and the next second reaches 0, which wins mission
		// 5. The extra 0.02 s lets the first tick land.
		Scene.Build(5, 1);
		Timer timer = Object.FindObjectOfType<Timer>();
		timer.seconds = 2.5f;
		Engine.Run(1.02f);
		Assert.Equal("1.5", timer.timerText.text);
		timer.AddTime(1);
		Engine.Run(2);
		Assert.Equal("0.5", timer.timerText.text);
		Assert.False(MainConroller.Instance.task_controller.win_screen.activeSelf);
		Engine.Run(1);
		Assert.Equal("0", timer.timerText.text);
		Assert.True(MainConroller.Instance.task_controller.win_screen.activeSelf);
	}
}
