/*
 * Drives the start program one typed line at a time and checks the status line it returns, the
 * console output and the stored PlayerPrefs. Each test begins from the constructor's state:
 * console captured, prefs wiped and the main menu freshly booted, so no test carries progress into
 * another. Helpers play several lines and keep only the last status, count printed phrases and
 * find objects by name.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static, so all tests stand in one class, which xunit runs one at a time.
public class GameTests {
	/// <summary>
	/// Collects everything Engine and Debug.Log print, since Debug.Log writes to the console.
	/// </summary>
	StringWriter output = new StringWriter();

	public GameTests () {
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		Engine.Boot();
	}

	string Play (params string[] lines) {
		string status = null;
		foreach(string line in lines)
			status = Engine.Play(line);
		return status;
	}

	/// <summary>
	/// Counts occurrences since the last call and then empties the buffer. For example, "a click b
	/// click" splits on click into three parts, so the count is 2.
	/// </summary>
	int Said (string text) {
		int times = output.ToString().Split(text).Length - 1;
		output.GetStringBuilder().Clear();
		return times;
	}

	/// <summary>
	/// Throws if no active object has that name, because Find then returns null.
	/// </summary>
	static Transform Find (string name) => GameObject.Find(name).transform;

	[Fact]
	public void FirstRunStoresDefaultsAndTogglesShowStoredSettings () {
		// Booting with empty prefs is expected to store 1 as the chosen level and 2 as the
		// completed mark.
		Assert.Equal(1, PlayerPrefs.GetInt("Level Number"));
		Assert.Equal(2, PlayerPrefs.GetInt("Level Complete"));
		PlayerPrefs.SetInt("Music", 1);
		PlayerPrefs.SetInt("Sound", 1);
		// Booting again rebuilds the main menu, which should read the stored settings this time.
		Engine.Boot();
		Assert.True(Find("Sound").GetComponent<Toggle>().isOn);
		Assert.Equal(1, Said("MainMenu Music plays"));
	}

	[Fact]
	public void MusicToggleStoresAndSwitchesTheMenuMusic () {
		Play("Music");
		Assert.Equal(1, Said("MainMenu Music plays"));
		Play("Music");
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Equal(1, Said("MainMenu Music stops"));
	}

	[Fact]
	public void ButtonsClickOnlyWhileSoundIsOn () {
		// Rate is a main menu button. With sound on, its click is heard once; after Sound toggles
		// off again, nothing clicks.
		Play("Sound", "Rate");
		Assert.Equal(1, Said("MainMenu plays click"));
		Play("Sound", "Rate");
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(0, Said("click"));
	}

	[Fact]
	public void MainMenuButtonsOpenLevelsAndStorePagesAndEscapeQuits () {
		Play("Rate", "More");
		Assert.Equal(2, Said("Opens https://"));
		Assert.StartsWith("LevelSelection", Play("Play"));
		Play("Escape", "Escape");
		Assert.True(Application.quit);
	}

	[Fact]
	public void OnlyUnlockedLevelsPlayAndTheChosenOneIsStored () {
		Play("Play", "2");
		Assert.Equal(1, Said("Level 2 is locked"));
		PlayerPrefs.SetInt("Level Complete", 4);
		Assert.StartsWith("GamePlay", Play("Escape", "Play", "3"));
		Assert.Equal(3, PlayerPrefs.GetInt("Level Number"));
	}

	[Fact]
	public void FireKillsTheAimedEnemyAndSetsAllAttacking () {
		// Aim turns the player towards Soldier 2, so the ray from the player's camera meets that
		// soldier's sphere first.
		Assert.Contains("health 99.98 | enemies 2", Play("Play", "1", "Aim 2", "Fire"));
		Assert.Null(GameObject.Find("Soldier 2"));
	}

	[Fact]
	public void ZoomSwitchesTheFieldOfView () {
		Assert.Contains("field of view 20", Play("Play", "1", "Zoom"));
		Assert.Contains("field of view 60", Play("Zoom"));
	}

	[Fact]
	public void PauseFreezesTheLevelUntilResumedAndLeavesByRetryOrMenu () {
		Play("Play", "1", "Fire");
		// While paused the time scale is 0, so a hundred frames cost no health, and it stays where
		// the frame after Fire left it.
		Assert.Contains("menus: PauseMenu | time scale 0 | health 99.97", Play("Pause", "Wait 100"));
		Assert.Contains("menus: | time scale 1 | health 99.94", Play("Resume"));
		Assert.Contains("menus: | time scale 1 | health 100", Play("Pause", "Retry"));
		Assert.StartsWith("MainMenu | menus: | time scale 1", Play("Pause", "Menu"));
	}

	[Fact]
	public void AttackersDrainHealthToGameOverWhichRetryAndMenuLeave () {
		Play("Play", "1", "Fire");
		// 3400 frames drain health to 0 and show GameOver with time stopped; Pause then adds no
		// PauseMenu.
		Assert.Contains("menus: GameOver | time scale 0 | health 0", Play("Wait 3400", "Pause"));
		Assert.Contains("menus: | time scale 1 | health 100 | enemies 3", Play("Retry"));
		Assert.StartsWith("MainMenu | menus: | time scale 1", Play("Fire", "Wait 3400", "Menu"));
	}

	[Fact]
	public void KillingEveryEnemyCompletesTheLevelAndUnlocksTheNext () {
		string[] killAll = { "Aim 1", "Fire", "Aim 2", "Fire", "Aim 3", "Fire" };
		Play("Play", "1");
		Assert.Contains("menus: LevelComplete | time scale 0", Play(killAll));
		Assert.Contains("menus: | time scale 1 | health 100 | enemies 3", Play("Next"));
		Assert.Equal(2, PlayerPrefs.GetInt("Level Number"));
		PlayerPrefs.SetInt("Level Complete", 5);
		// In level 2 the mark would rise to 2 + 2 = 4, which is below 5, so it stays 5.
		Play(killAll);
		Assert.Equal(5, PlayerPrefs.GetInt("Level Complete"));
		Assert.StartsWith("GamePlay | menus: | time scale 1", Play("Retry"));
	}

	[Fact]
	public void SoldiersIdleUntilAttackedThenFireFromTheTerrainFacingThePlayer () {
		Play("Play", "1");
		Transform soldier = Find("Soldier 1");
		Assert.Contains(soldier.animation.playing, "Combat_mode IDLE LookingAround_Squat Pointing_standing".Split(' '));
		Play("Fire");
		Assert.Equal("Fire_standing", soldier.animation.playing);
		// The terrain was built with height 1, which SampleHeight returns everywhere.
		Assert.Equal(1, soldier.position.y);
		Assert.True(Vector3.Distance(soldier.forward, (Find("Player").position - soldier.position).normalized) < 0.001f);
	}

	[Fact]
	public void FromLevelFourSoldiersStandStillAndActOnlyWithin75Units () {
		PlayerPrefs.SetInt("Level Complete", 5);
		Play("Play", "4", "Fire");
		// From level 4, Soldier 1 keeps its starting height 0, and Soldier 3, about 92 units away,
		// does not fire.
		Assert.Equal(0, Find("Soldier 1").position.y);
		Assert.Equal("Fire_standing", Find("Soldier 1").animation.playing);
		Assert.NotEqual("Fire_standing", Find("Soldier 3").animation.playing);
	}

	[Fact]
	public void PirateBoatsSailAtThePlayerUntil30UnitsOff () {
		Play("Play", "1", "Wait 900");
		// The boat starts at (80, 0, 80), about 113 units from the player, and 900 frames let it
		// close to 30.
		Assert.InRange(Vector3.Distance(Find("Boat").position, Find("Player").position), 29.8f, 30);
	}

	[Fact]
	public void EnemiesAttackMessageSetsIsAttackForGood () {
		// Built outside any scene and messaged directly, so only EnemyAttack's own handler runs.
		GameObject enemy = new GameObject("Enemy");
		enemy.AddComponent<EnemyAttack>();
		enemy.SendMessage("EnemiesAttack");
		Assert.True(enemy.GetComponent<EnemyAttack>().IsAttack);
	}
}
