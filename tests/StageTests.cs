/*
 * Checks the stage-select scene: doors showing saved progress, starting a stage, paging through
 * three pages, buying a page case or going to the shop, and the first-visit tutorial. Boot
 * registers scene_game and scene_buy as one-object scenes after booting, so their loads can be
 * checked by name. TUTORIAL_STAGE 1 keeps the tutorial popup away; only the tutorial case boots
 * without it.
 */
using UnityEngine;
using Xunit;

public class StageTests
{
	static void Boot(params (string key, int value)[] prefs)
	{
		Setup.Boot("scene_stage", prefs);
		Engine.RegisterScene("scene_game", () => new GameObject("game"));
		Engine.RegisterScene("scene_buy", () => new GameObject("buy"));
	}

	[Fact]
	public void DoorsShowNumberLockAndGrade_AnOpenDoorStartsItsStageOnce()
	{
		// CLEAR_STAGE 2 leaves stage03 open and stage04 behind a rock. STAGE_CLEAR_TIME1 2 gives
		// stage 1 the exellent grade.
		Boot(("TUTORIAL_STAGE", 1), ("CLEAR_STAGE", 2), ("STAGE_CLEAR_TIME1", 2));
		Assert.Equal("1", Setup.Find<tk2dTextMesh>("stage01/numtxt").text);
		Assert.Equal("exellent", Setup.Find<tk2dSprite>("stage01/good").spriteName);
		Assert.False(GameObject.Find("stage03/good").renderer.enabled);
		Assert.Null(GameObject.Find("stage03/rock"));
		Assert.NotNull(GameObject.Find("stage04/rock"));

		// Pressing a locked door does nothing, and no stage_back appears.
		Host.Game.Press("stage04", "pressButton");
		Assert.Null(GameObject.Find("stage_back"));
		Host.Game.Press("stage03", "pressButton");
		// stage02 is pressed after stage03 has opened. stage03 keeps door_on and the stage saved
		// is 3.
		Host.Game.Press("stage02", "pressButton");
		Assert.Equal("effect_" + GameSoundManager.tapTray, Setup.Effect());
		Assert.Equal("door_on", Setup.Find<tk2dSprite>("stage03/ButtonSprite").spriteName);
		Assert.Equal("door", Setup.Find<tk2dSprite>("stage02/ButtonSprite").spriteName);
		Assert.NotNull(GameObject.Find("stage_back"));
		Host.Game.Wait(1.1f);
		Assert.Equal("scene_game", Application.loadedLevelName);
		Assert.Equal(3, GameDataManager.getStage());
		Setup.NoErrors();
	}

	[Fact]
	public void PagesOpenOnTheSavedOneSlideWithinTheThreeAndSaveThePage()
	{
		Boot(("TUTORIAL_STAGE", 1), ("SELECT_STAGE_PAGE", 1));
		Transform content = GameObject.Find("Content").transform;
		// Page 1 puts Content at −5.12 and page 2 at −10.24, so page n is at −5.12 × n.
		Assert.Equal(-5.12f, content.position.x, 3);
		Host.Game.Press("Content", "moveNextPage");
		// The prev press comes right after next, and the page still ends at 2.
		Host.Game.Press("Content", "movePrevPage");
		Host.Game.Wait(0.6f);
		Assert.Equal(-10.24f, content.position.x, 3);
		Assert.Equal(2, GameDataManager.getSelectStagePage());
		// Next on page 2, the last page, leaves Content where it is.
		Host.Game.Press("Content", "moveNextPage");
		Host.Game.Wait(0.6f);
		Assert.Equal(-10.24f, content.position.x, 3);
		Host.Game.Press("Content", "movePrevPage");
		Host.Game.Wait(0.6f);
		Assert.Equal(-5.12f, content.position.x, 3);
		Assert.Equal(1, GameDataManager.getSelectStagePage());
	}

	[Fact]
	public void EnoughCoinsBuyAPageCaseForGood()
	{
		Boot(("TUTORIAL_STAGE", 1), ("COIN_SCORE", 60000));
		Assert.Equal("60000", Setup.Find<tk2dTextMesh>("scoreboard/coin").text);
		Assert.Equal("50000", Setup.Find<tk2dTextMesh>("case3/cost").text);
		// 60000 − 50000 leaves 10000, shown and saved at once. case3 is removed and stays gone
		// after a reload, while case2 stays.
		Host.Game.Press("case3", "pressButtonBuy");
		Assert.Equal("effect_" + GameSoundManager.gameItemBuySe, Setup.Effect());
		Assert.Equal("10000", Setup.Find<tk2dTextMesh>("scoreboard/coin").text);
		Assert.Equal(10000, GameDataManager.getCoinScore());
		Assert.True(GameDataManager.getBuyStage3List());
		Assert.Null(GameObject.Find("case3"));

		Engine.LoadScene("scene_stage");
		Engine.Frame();
		Assert.Null(GameObject.Find("case3"));
		Assert.NotNull(GameObject.Find("case2"));
		Setup.NoErrors();
	}

	[Fact]
	public void TooFewCoinsOpenTheShopPopup_CancelClosesIt_ShopLeavesForTheCoinShop()
	{
		Boot(("TUTORIAL_STAGE", 1), ("COIN_SCORE", 9999));
		// 9999 coins is too few for case2. The invalid sound plays, nothing is spent, and the
		// gobuy popup reaches y 0 after 1.1 s.
		Host.Game.Press("case2", "pressButtonBuy");
		Assert.Equal("effect_" + GameSoundManager.invalid, Setup.Effect());
		Assert.Equal(9999, GameDataManager.getCoinScore());
		Assert.NotNull(GameObject.Find("case2"));
		Host.Game.Wait(1.1f);
		Assert.Equal(0f, GameObject.Find("popupGobuy").transform.position.y, 3);
		Assert.NotNull(GameObject.Find("gobuy_back"));

		// Cancel sends the popup back to y 2 and leaves the scene as it is.
		Host.Game.Press("popupGobuy", "pressButtonCancel");
		Host.Game.Wait(1.1f);
		Assert.Equal(2f, GameObject.Find("popupGobuy").transform.position.y, 3);
		Assert.Null(GameObject.Find("gobuy_back"));
		Assert.Equal("scene_stage", Application.loadedLevelName);

		Host.Game.Press("case2", "pressButtonBuy");
		Host.Game.Wait(1.1f);
		Host.Game.Press("popupGobuy", "pressButtonGobuy");
		Host.Game.Wait(1.1f);
		Assert.Equal("scene_buy", Application.loadedLevelName);
		Setup.NoErrors();
	}

	[Fact]
	public void FirstVisitShowsTheTutorialsTwoStepsUntilOk()
	{
		Boot();
		// Without TUTORIAL_STAGE, the tutorial shows with timeScale at 0.
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(GameObject.Find("popupTutorialStage/step01"));
		Assert.Null(GameObject.Find("popupTutorialStage/step02"));
		Host.Game.Press("popupTutorialStage", "pressButtonOk");
		Assert.Null(GameObject.Find("popupTutorialStage/step01"));
		Assert.NotNull(GameObject.Find("popupTutorialStage/step02"));
		// The tutorial flag is still true between the steps and clears only after the second OK.
		Assert.True(GameDataManager.getTutorialStage());
		Host.Game.Press("popupTutorialStage", "pressButtonOk");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(2f, GameObject.Find("popupTutorialStage").transform.position.y, 3);
		Assert.False(GameDataManager.getTutorialStage());

		// After a reload, the tutorial does not show again and timeScale stays 1.
		Engine.LoadScene("scene_stage");
		Engine.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("popupTutorialStage/step01"));
		Setup.NoErrors();
	}

	[Fact]
	public void PlayOnTheMainMenuOpensStageSelectAndEscapeGoesBack()
	{
		// The menu's Play press resets the saved page 2 to 0, so Content opens at x 0.
		Setup.Boot("scene_main", ("TUTORIAL_STAGE", 1), ("SELECT_STAGE_PAGE", 2));
		Host.Game.Wait(1.2f);
		Host.Game.Press("btn_play", "pressGotoScene");
		Host.Game.Wait(1.2f);
		Assert.Equal("scene_stage", Application.loadedLevelName);
		Assert.Equal(0f, GameObject.Find("Content").transform.position.x, 3);
		Host.Game.Key("Escape");
		Host.Game.Wait(1.1f);
		Assert.Equal("scene_main", Application.loadedLevelName);
		Setup.NoErrors();
	}
}
