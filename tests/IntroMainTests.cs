/*
 * Drives the intro and main-menu scenes with Host and Engine calls, then checks scene names, saved
 * prefs, audio sources and sprite state. Each test starts with Setup.Boot, which reboots the host
 * with in-memory saved data and writes the given prefs before the scene loads. The last test
 * passes a real file to Host.Game.Boot, so its second boot reads what the first one saved. The
 * waits are in game seconds and must cover the intro's and menu's own animations.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class IntroMainTests
{
	[Fact]
	public void IntroLoadsDataFadesSavedLanguageAndEndsAtTheMainMenu()
	{
		// The saved language is set to the China id before the intro loads, so after 1.5 s only
		// the Chinese text has faded in and the English text is still fully transparent.
		Setup.Boot(Host.Game.FirstScene, ("LANGUAGE_ID", Constant.LANGUAGE_ID_CHINA));
		Host.Game.Wait(1.5f);
		Assert.NotNull(GameDataManager.levelInfoList);
		Assert.True(Setup.Find<AudioSource>("bgm").isPlaying);
		Assert.NotNull(GameObject.Find("sound"));
		Assert.True(Setup.Find<tk2dTextMesh>("china_text1").color.a > 0.9f);
		Assert.Equal(0f, Setup.Find<tk2dTextMesh>("english_text1").color.a);
		// Another 13 s (14.5 s in all) lets the intro run out by itself and load scene_main with
		// no input.
		Host.Game.Wait(13f);
		Assert.Equal("scene_main", Application.loadedLevelName);
		Setup.NoErrors();
	}

	[Fact]
	public void IntroSkipPlaysTheClickAndEasterEggAndEscapeLeave()
	{
		Setup.Boot(Host.Game.FirstScene);
		// Press calls the named method on the object at that path, so this acts as a tap on skip.
		// The click effect and the scene change are checked with no wait.
		Host.Game.Press("intro", "pressGotoScene");
		Assert.Equal("effect_" + Constant.EFFECT_ID_BUTTON_CLICK, Setup.Effect());
		Assert.Equal("scene_main", Application.loadedLevelName);

		// Each case reboots, so it starts from a fresh intro and not from the scene the previous
		// case left.
		Setup.Boot(Host.Game.FirstScene);
		Host.Game.Press("intro", "pressGotoEasterEgg");
		Assert.Equal("scene_easteregg", Application.loadedLevelName);

		Setup.Boot(Host.Game.FirstScene);
		Host.Game.Key("Escape");
		Assert.True(Host.Game.Quit);
	}

	[Fact]
	public void MainMenuKeepsOneSoundAndBgmAndShowsTheChaptersIcon()
	{
		Setup.Boot(Host.Game.FirstScene, ("CHAPTER_INFO", 2));
		// The bgm object is taken before leaving the intro, so Assert.Same can show the menu keeps
		// that same object. The single root named sound shows the same for the sound object.
		GameObject bgm = GameObject.Find("bgm");
		Host.Game.Press("intro", "pressGotoScene");
		Host.Game.Wait(1.2f);
		Assert.Same(bgm, GameObject.Find("bgm"));
		Assert.Single(Engine.Roots(), r => r.name == "sound");
		Assert.Equal("play_icon2", Setup.Find<tk2dSprite>("btn_play/ButtonSprite").spriteName);
		// Precision 3 compares to three decimals, so the button must have finished moving to −0.9
		// within the 1.2 s wait.
		Assert.Equal(-0.9f, GameObject.Find("btn_play").transform.position.y, 3);
		Setup.NoErrors();
	}

	[Fact]
	public void PressingAMenuButtonHidesTheOthersThenLoadsItsScene()
	{
		Setup.Boot("scene_main");
		// scene_stage is registered as a scene holding one object named stage, so its load can be
		// checked by name.
		Engine.RegisterScene("scene_stage", () => new GameObject("stage"));
		Host.Game.Wait(1.2f);
		Host.Game.Press("btn_play", "pressGotoScene");
		Assert.Equal("effect_63", Setup.Effect());
		// The -1 default makes the check fail if the press never writes the page. The press must
		// reset it to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("SELECT_STAGE_PAGE", -1));
		Assert.Equal(PlayButtonController.STATE_HIDE, Setup.Find<ShowHideButtonController>("btn_option").getState());
		// The other buttons are hidden at once, but scene_stage only loads after a further 1.1 s.
		Host.Game.Wait(1.1f);
		Assert.Equal("scene_stage", Application.loadedLevelName);

		Setup.Boot("scene_main");
		Host.Game.Wait(1.2f);
		Host.Game.Press("btn_quit", "pressGotoScene");
		Host.Game.Wait(1.1f);
		Assert.True(Host.Game.Quit);
	}

	[Fact]
	public void FiguresShowTheSavedLevelsAndTommy()
	{
		// With these saved levels, abu shows texture level2 with prob02 only, kokomy shows level3
		// without prob01, and the tree uses tree_big. With TOMMY_SELECT_ at 3, tommy04 is present
		// and tommy01 is absent.
		Setup.Boot("scene_main", ("ABU_LEVEL", 9), ("KOKOMY_LEVEL", 19), ("TREE_LEVEL", 20), ("TOMMY_SELECT_", 3));
		Assert.Equal("Abu256_level2", GameObject.Find("abu").renderer.material.GetTexture("_MainTex").name);
		Assert.NotNull(GameObject.Find("abu/prob02"));
		Assert.Null(GameObject.Find("abu/prob03"));
		Assert.Equal("kokomy_256_level3", GameObject.Find("kokomy").renderer.material.GetTexture("_MainTex").name);
		Assert.Null(GameObject.Find("kokomy/prob01"));
		Assert.Equal("tree_big", Setup.Find<tk2dSprite>("figures/tree").spriteName);
		Assert.NotNull(GameObject.Find("tommy/tommy04"));
		Assert.Null(GameObject.Find("tommy/tommy01"));
	}

	[Fact]
	public void DevButtonsChangeTheSavedDataThatTheNextRunFinds()
	{
		// Setup.Boot would pass null and keep saves in memory only; a temp file lets the saves
		// outlive the reboot below.
		string file = Path.GetTempFileName();
		Host.Game.Boot("scene_main", file);
		Host.Game.Wait(0.1f);
		Host.Game.Press("dev_tommy_level", "pressButtonTommyUpgrade");
		Host.Game.Press("dev_clear_stage", "pressButtonClearStage");
		Host.Game.Press("dev_coin", "pressButtonPlusCoin");
		Assert.Equal("1", Setup.Find<tk2dTextMesh>("dev_clear_stage/infotext").text);

		// This second boot from the same file is the next run. Level, cleared stage and coins must
		// be read back, and the dev labels must show them.
		Host.Game.Boot("scene_main", file);
		Host.Game.Wait(0.1f);
		Assert.Equal(1, GameDataManager.getHeroLevel(GameDataManager.HERO_TS));
		Assert.Equal(1, GameDataManager.getClearStage());
		Assert.Equal(150000, GameDataManager.getCoinScore());
		Assert.Equal("1", Setup.Find<tk2dTextMesh>("dev_tommy_level/infotext").text);
		File.Delete(file);
	}
}
