/*
 * Drives GameController's states (loading, start, on, pause, tutorial, clear, result, over and
 * retry) by booting with preset PlayerPrefs, waiting in game time, pressing popup buttons or
 * hurting the gate or Tommy directly. Each test then checks the state, Time.timeScale, popup
 * positions and saved progress. A shown popup sits at y 0 and a hidden one at y 2, which PopupY
 * reads. Play's 4 s wait covers the 1.2 s loading and 2.8 s start phases that
 * LoadingThenStartThenPlay times.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	static GameController Game() { return Setup.Find<GameController>("Game"); }

	// A stage played past its loading and start popups (the first-play tutorial off unless the test turns it on).
	static void Play(params (string key, int value)[] prefs)
	{
		Setup.Boot("scene_game", prefs);
		// A TUTORIAL value passed in prefs is kept. Otherwise the tutorial is switched off before
		// the wait.
		if (!PlayerPrefs.HasKey(GameDataManager.TUTORIAL)) PlayerPrefs.SetInt(GameDataManager.TUTORIAL, GameDataManager.TUTORIAL_OFF);
		Host.Game.Wait(4f);
	}

	static float PopupY(string name) { return GameObject.Find(name).transform.position.y; }

	[Fact]
	public void LoadingThenStartThenPlay()
	{
		Setup.Boot("scene_game", (GameDataManager.TUTORIAL, GameDataManager.TUTORIAL_OFF));
		Assert.Equal(GameController.STATE_LOADING, Game().getState());
		Assert.Equal(0f, PopupY("popupLoading"), 3);
		// After 1.2 s the loading popup is at y 2 and the start effect has played. Another 2.8 s
		// moves the state to ON, and 4 s later at least one enemy is active.
		Host.Game.Wait(1.2f);
		Assert.Equal(GameController.STATE_START, Game().getState());
		Assert.Equal(2f, PopupY("popupLoading"), 3);
		Assert.Equal("effect_" + Constant.EFFECT_ID_SHOW_POPUP_START, Setup.Effect());
		Host.Game.Wait(2.8f);
		Assert.Equal(GameController.STATE_ON, Game().getState());
		Assert.Equal(2f, PopupY("popupStart"), 3);
		Host.Game.Wait(4f);
		Assert.Contains(Setup.Find<Transform>("npcList").Cast<Transform>(), t => t.gameObject.activeSelf);
		Setup.NoErrors();
	}

	[Fact]
	public void PauseStopsTimeUntilRestartAndExitLeavesForStageSelect()
	{
		Play();
		// Escape opens the same pause as pressPopupPause below. Time stands at 0 while paused and
		// returns to 1 on restart.
		Host.Game.Key("Escape");
		Host.Game.Wait(1.1f);
		Assert.Equal(GameController.STATE_PAUSE, Game().getState());
		Assert.Equal(0f, Time.timeScale);
		Host.Game.Press("popupPause", "pressButtonRestart");
		Host.Game.Wait(1.1f);
		Assert.Equal(GameController.STATE_ON, Game().getState());
		Assert.Equal(1f, Time.timeScale);

		Host.Game.Press("Game", "pressPopupPause");
		Host.Game.Wait(1.1f);
		Host.Game.Press("popupPause", "pressButtonExit");
		Host.Game.Wait(1.1f);
		Assert.Equal("scene_stage", Application.loadedLevelName);
		Setup.NoErrors();
	}

	[Fact]
	public void FirstPlayTutorialShowsFourTimesUntilTappedThenNeverAgain()
	{
		Play((GameDataManager.TUTORIAL, GameDataManager.TUTORIAL_ON));
		// Each round waits 10.2 s for the tutorial, which freezes time and shows step 2r+1. A
		// click shows step 2r+2 and a second click resumes play, so round 0 shows steps 1 and 2
		// and round 3 shows steps 7 and 8. After four rounds the pref is off, and 15 more seconds
		// bring no tutorial.
		for (int round = 0; round < 4; round++) {
			Host.Game.Wait(10.2f);
			Assert.Equal(GameController.STATE_TUTORIAL, Game().getState());
			Assert.Equal(0f, Time.timeScale);
			Assert.NotNull(GameObject.Find("popupTutorial/step" + (2 * round + 1)));
			Host.Game.Click(640, 400);
			Assert.NotNull(GameObject.Find("popupTutorial/step" + (2 * round + 2)));
			Host.Game.Click(640, 400);
			Assert.Equal(GameController.STATE_ON, Game().getState());
			Assert.Equal(1f, Time.timeScale);
		}
		Assert.Equal(GameDataManager.TUTORIAL_OFF, PlayerPrefs.GetInt(GameDataManager.TUTORIAL));
		Host.Game.Wait(15f);
		Assert.Equal(GameController.STATE_ON, Game().getState());
		Setup.NoErrors();
	}

	[Fact]
	public void TheGatesFallClearsTheStageAndTheResultSavesIt()
	{
		// Stage 3 with 50 coins: felling the gate enters CLEAR at once and deactivates every
		// enemy, and the result follows 2.2 s later. The reward is the gate info at (1, 2) times
		// 3, the total adds the 50 coins, and the clear time saved for stage 3 is 2.
		Play((GameDataManager.STAGE, 3), (GameDataManager.COIN_SCORE, 50));
		Setup.Find<GateNpcController>("gate").setHurt(1, 1e6f, 1, 0);
		Assert.Equal(GameController.STATE_CLEAR, Game().getState());
		Assert.Equal(0, CountActive("npcList"));
		Host.Game.Wait(2.2f);
		Assert.Equal(GameController.STATE_RESULT, Game().getState());
		Host.Game.Wait(1.1f);
		int reward = GameDataManager.getGateInfo(1, 2).Reward * 3;
		Assert.Equal("" + reward, Setup.Find<tk2dTextMesh>("popupResult/stageReward").text);
		Assert.Equal("" + (50 + reward), Setup.Find<tk2dTextMesh>("popupResult/totalCoin").text);
		Assert.Equal("exellent", Setup.Find<tk2dSprite>("popupResult/timeTextSprite").spriteName);
		Assert.Equal(2, GameDataManager.getStageClearTime(3));
		Host.Game.Press("popupResult", "pressButtonOk");
		Host.Game.Wait(1.1f);
		Assert.Equal(3, GameDataManager.getClearStage());
		Assert.Equal("scene_stage", Application.loadedLevelName);

		// At stage 30, Ok on the result popup goes to the ending scene instead of stage select.
		Play((GameDataManager.STAGE, 30));
		Game().setState(GameController.STATE_CLEAR);
		Host.Game.Wait(3.3f);
		Host.Game.Press("popupResult", "pressButtonOk");
		Host.Game.Wait(1.7f);
		Assert.Equal("scene_ending", Application.loadedLevelName);
		Setup.NoErrors();
	}

	/// <summary>
	/// Counts only the direct children that are active, so idle pooled objects are not counted.
	/// </summary>
	static int CountActive(string path)
	{
		int n = 0;
		foreach (Transform t in Setup.Find<Transform>(path)) if (t.gameObject.activeSelf) n++;
		return n;
	}

	[Fact]
	public void TommysFallEndsTheGameAndARetryPaidInCoinsRevivesTheParty()
	{
		// With 50 coins, Tommy's fall enters OVER and the retry popup follows 3.3 s later. Paying
		// leaves 10 coins and restores full HP and idle.
		Play((GameDataManager.COIN_SCORE, 50), ("TS_LEVEL", 1));
		CharTSController ts = Setup.Find<CharTSController>("TS");
		ts.setHurt(1, 1e6f);
		Assert.Equal(GameController.STATE_OVER, Game().getState());
		Host.Game.Wait(3.3f);
		Assert.Equal(GameController.STATE_RETRY, Game().getState());
		Assert.Equal("" + GameDataManager.getRetryCost(), Setup.Find<tk2dTextMesh>("popupRetry/costtxt").text);
		Host.Game.Press("popupRetry", "pressButtonRetry");
		Host.Game.Wait(1.1f);
		Assert.Equal(GameController.STATE_ON, Game().getState());
		Assert.Equal(10, GameDataManager.getCoinScore());
		Assert.Equal(ts.HpMax, ts.HP);
		Assert.Equal(CharHeroController.STATE_IDLE, ts.getState());

		// With 10 coins a second retry is refused and the state stays RETRY. Cancel then leaves
		// for stage select.
		ts.setHurt(1, 1e6f);
		Host.Game.Wait(3.3f);
		Host.Game.Press("popupRetry", "pressButtonRetry");
		Assert.Equal(GameController.STATE_RETRY, Game().getState());
		Host.Game.Press("popupRetry", "pressButtonCancel");
		Host.Game.Wait(1.1f);
		Assert.Equal("scene_stage", Application.loadedLevelName);
		Setup.NoErrors();
	}

	[Fact]
	public void WarningBlinksWhileTommyIsLow()
	{
		Play();
		GameObject warning = GameObject.Find("warning");
		Host.Game.Wait(0.6f);
		Assert.False(warning.renderer.enabled);
		Setup.Find<CharTSController>("TS").setHurt(1, 90f);
		bool shown = false;
		// The warning turns on within 20 frames of Tommy losing 90 HP and is off again 0.2 s
		// later, which is what shows it blinking.
		for (int i = 0; i < 20 && !shown; i++) { Engine.Frame(); shown = warning.renderer.enabled; }
		Assert.True(shown);
		Host.Game.Wait(0.2f);
		Assert.False(warning.renderer.enabled);
	}
}
