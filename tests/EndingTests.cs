/*
 * Tests that boot the ending scene with chapter, stage and clear-time prefs and then check the
 * fade-in, the next-chapter popup and what its buttons save. After the OK or cancel press they
 * check that the game returns to scene_main. Each test waits in game seconds through Host.Game, so
 * the waits must cover the scene's timed fades and slides.
 */
using UnityEngine;
using Xunit;

public class EndingTests
{
	[Fact]
	public void EndingOfChapter1FadesTheSavedLanguageThenOkMovesToChapter2()
	{
		// Stage 1 gets a clear time so the test can see that moving to the next chapter resets it
		// to 0.
		Setup.Boot("scene_ending", ("LANGUAGE_ID", Constant.LANGUAGE_ID_KOREA), ("CLEAR_STAGE", 30), ("STAGE_CLEAR_TIME1", 2));
		Host.Game.Wait(1.5f);
		Assert.NotNull(GameDataManager.levelInfoList);
		Assert.True(Setup.Find<AudioSource>("bgm").isPlaying);
		Assert.True(Setup.Find<tk2dTextMesh>("korea_text1").color.a > 0.9f);
		Assert.Null(GameObject.Find("english_text1"));
		// Together with the 1.5 s above, this makes 17 s, the same wait the other tests use before
		// the popup is in place at y 0.
		Host.Game.Wait(15.5f);
		Assert.True(Setup.Find<tk2dSprite>("logo").color.a > 0.9f);
		Assert.Equal(0f, GameObject.Find("popupUpgradeStage").transform.position.y, 2);
		Host.Game.Press("popupUpgradeStage", "pressButtonOk");
		Assert.Equal("effect_" + Constant.EFFECT_ID_BUTTON_CLICK, Setup.Effect());
		Assert.Equal(Constant.GAME_CHAPTER_2, GameDataManager.getChapter());
		Assert.Equal(0, GameDataManager.getClearStage());
		Assert.Equal(0, GameDataManager.getStageClearTime(1));
		Host.Game.Wait(1.5f);
		// The eyes fading in confirm that the closing animation started before the scene changes.
		Assert.True(Setup.Find<tk2dSprite>("eye_left").color.a > 0.1f);
		Host.Game.Wait(1.6f);
		Assert.Equal("scene_main", Application.loadedLevelName);
		Setup.NoErrors();
	}

	[Fact]
	public void NextChapterResetsTheGradesOfEveryStageUpToStage30()
	{
		Setup.Boot("scene_ending", ("CHAPTER_INFO", 2), ("STAGE_CLEAR_TIME29", 1), ("STAGE_CLEAR_TIME30", 2));
		// Sending animateComplete to bg skips the timed intro, so the popup can be pressed without
		// waiting.
		Host.Game.Press("bg", "animateComplete");
		Host.Game.Press("popupUpgradeStage", "pressButtonOk");
		Assert.Equal(Constant.GAME_CHAPTER_3, GameDataManager.getChapter());
		Assert.Equal(0, GameDataManager.getStageClearTime(29));
		Assert.Equal(0, GameDataManager.getStageClearTime(30));
	}

	[Fact]
	public void CancelReturnsToTheMainMenuWithNothingChanged()
	{
		Setup.Boot("scene_ending", ("CLEAR_STAGE", 30), ("STAGE_CLEAR_TIME30", 2));
		Host.Game.Wait(17f);
		Host.Game.Press("popupUpgradeStage", "pressButtonCancel");
		Assert.Equal("effect_" + Constant.EFFECT_ID_BUTTON_CLICK, Setup.Effect());
		Host.Game.Wait(2.5f);
		// After cancel the eyes stay fully transparent, unlike the OK path where they fade in.
		Assert.Equal(0f, Setup.Find<tk2dSprite>("eye_left").color.a);
		Host.Game.Wait(0.6f);
		Assert.Equal("scene_main", Application.loadedLevelName);
		Assert.Equal(Constant.GAME_CHAPTER_1, GameDataManager.getChapter());
		Assert.Equal(30, GameDataManager.getClearStage());
		Assert.Equal(2, GameDataManager.getStageClearTime(30));
		Setup.NoErrors();
	}

	[Fact]
	public void Chapter3EndsWithTheAllClearPopupAndEscapeLeaves()
	{
		Setup.Boot("scene_ending", ("CHAPTER_INFO", 3), ("CLEAR_STAGE", 30));
		Host.Game.Wait(17f);
		Assert.Equal(0f, GameObject.Find("popupAllclear").transform.position.y, 2);
		// In chapter 3 only the all-clear popup slides in, and the upgrade popup stays off screen
		// at y 2.
		Assert.Equal(2f, GameObject.Find("popupUpgradeStage").transform.position.y, 2);
		Host.Game.Press("popupAllclear", "pressButtonOk");
		Assert.Equal("effect_" + Sound.BUTTON_OK, Setup.Effect());
		Host.Game.Wait(1.6f);
		Assert.Equal("scene_main", Application.loadedLevelName);
		Assert.Equal(Constant.GAME_CHAPTER_3, GameDataManager.getChapter());
		Assert.Equal(30, GameDataManager.getClearStage());
		Setup.NoErrors();

		// This boot uses no prefs, and Escape leaves to scene_main at once, with no wait.
		Setup.Boot("scene_ending");
		Host.Game.Key("Escape");
		Assert.Equal("scene_main", Application.loadedLevelName);
	}
}
