/*
 * Checks the option scene: moving in from the menu and back out, the music and effect volume
 * steppers with their five-bar displays, language choice, the reset popup, and settings that
 * survive a reboot from a saved file. Volumes step by 0.2 between 0 and 1 and are saved at once.
 * The checks therefore read the pref, the live AudioSource volume and the lit bar count together.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionTests
{
	// How many of a volume's five bars are lit.
	static int Lit(string owner) { return Enumerable.Range(1, 5).Count(i => Setup.Find<tk2dSprite>(owner + "/bar" + i).spriteName != "sound_bar_off"); }

	/// <summary>
	/// Repeats a press, so stepping past either end of a range fits in one call.
	/// </summary>
	static void Press(string path, string method, int times = 1) { for (int i = 0; i < times; i++) Host.Game.Press(path, method); }

	[Fact]
	public void OptionFromTheMenuSlidesTheBoardInAndEscapeGoesBack()
	{
		Setup.Boot("scene_main");
		Host.Game.Press("btn_option", "pressGotoScene");
		Host.Game.Wait(1.1f);
		Assert.Equal("scene_option", Application.loadedLevelName);
		Assert.Equal("scene_option", GameDataManager.getPlayScene());
		// Just after loading, the board is above y 0.5. It reaches y 0 after 1.2 s more, so it
		// slides in from above.
		Assert.True(GameObject.Find("board").transform.position.y > 0.5f);
		Host.Game.Wait(1.2f);
		Assert.Equal(0f, GameObject.Find("board").transform.position.y, 3);
		Assert.True(Setup.Find<AudioSource>("bgm").isPlaying);
		Host.Game.Key("Escape");
		Host.Game.Wait(1.1f);
		Assert.Equal("scene_main", Application.loadedLevelName);
		Setup.NoErrors();
	}

	[Fact]
	public void MusicVolumeStepsBetweenZeroAndOneLightsBarsAndSetsThePlayingMusic()
	{
		Setup.Boot("scene_option");
		// One step down from full volume gives 0.8 and four lit bars. The pref and the playing bgm
		// both change at once.
		Press("bgsound", "pressButtonBgSoundMinus");
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("BG_SOUND_VALUE"), 3);
		Assert.Equal(0.8f, Setup.Find<AudioSource>("bgm").volume, 3);
		Assert.Equal(4, Lit("bgsound"));
		Assert.Equal("bgsound_bar_on", Setup.Find<tk2dSprite>("bgsound/bar1").spriteName);
		Assert.Equal("effect_6", Setup.Effect());
		// Two steps up from 0.8 stop at 1, not 1.2.
		Press("bgsound", "pressButtonBgSoundPlus", 2);
		Assert.Equal(1f, PlayerPrefs.GetFloat("BG_SOUND_VALUE"));
		// Six steps down from 1 stop at 0, with no bars lit and the bgm silent.
		Press("bgsound", "pressButtonBgSoundMinus", 6);
		Assert.Equal(0f, PlayerPrefs.GetFloat("BG_SOUND_VALUE"));
		Assert.Equal(0f, Setup.Find<AudioSource>("bgm").volume);
		Assert.Equal(0, Lit("bgsound"));
		// 0 + 3 × 0.2 = 0.6, which lights three bars.
		Press("bgsound", "pressButtonBgSoundPlus", 3);
		Assert.Equal(3, Lit("bgsound"));
		Setup.NoErrors();
	}

	[Fact]
	public void EffectVolumeIsSavedAndLaterEffectsPlayAtIt()
	{
		Setup.Boot("scene_option");
		// 1 − 2 × 0.2 = 0.6. Effect bars use fxsound_bar_on, while music bars use bgsound_bar_on.
		Press("efsound", "pressButtonEffectSoundMinus", 2);
		Assert.Equal(0.6f, PlayerPrefs.GetFloat("EFFECT_SOUND_VALUE"), 3);
		Assert.Equal(3, Lit("efsound"));
		Assert.Equal("fxsound_bar_on", Setup.Find<tk2dSprite>("efsound/bar3").spriteName);
		// Choosing a language plays an effect, so this checks that a later effect plays at the
		// saved 0.6.
		Host.Game.Press("language", "pressButtonSelectUSA");
		Assert.Equal(0.6f, Setup.Find<AudioSource>("sound/effect").volume, 3);
		Setup.NoErrors();
	}

	[Fact]
	public void LanguageIsSavedMovesTheFocusShowsItsTextsAndTheIntroSpeaksIt()
	{
		Setup.Boot("scene_option");
		// With no LANGUAGE_ID saved, the focus starts on English.
		Assert.Equal(GameObject.Find("english").transform.position.x, GameObject.Find("language_focus").transform.position.x);
		Host.Game.Press("language", "pressButtonSelectKorea");
		Assert.Equal(0, PlayerPrefs.GetInt("LANGUAGE_ID"));
		Assert.Equal("effect_6", Setup.Effect());
		Assert.Equal(GameObject.Find("korea").transform.position.x, GameObject.Find("language_focus").transform.position.x);
		// Only the chosen language's texts remain: the English label is gone from bgsound and the
		// Chinese one from popupReset.
		Assert.Equal("[korea] music", Setup.Find<tk2dTextMesh>("bgsound/text_korea").text);
		Assert.Null(GameObject.Find("bgsound/text_english"));
		Assert.Null(GameObject.Find("popupReset/text_china"));
		// The intro is loaded without rebooting, so the saved Korean choice is kept and its text
		// fades in.
		Engine.LoadScene(Host.Game.FirstScene);
		Host.Game.Wait(1.5f);
		Assert.True(Setup.Find<tk2dTextMesh>("korea_text1").color.a > 0.9f);
		Setup.NoErrors();
	}

	[Fact]
	public void ResetAsksClearsAllButThePurchaseRefreshesTheScreenAndTellsSoCancelKeepsAll()
	{
		// The purchase flag, 500 coins, language 2 and two steps of lower music give the reset
		// something to clear.
		Setup.Boot("scene_option", ("PURCHASE_USER", 1), ("COIN_SCORE", 500), ("LANGUAGE_ID", 2));
		Press("bgsound", "pressButtonBgSoundMinus", 2);
		Host.Game.Press("popupReset", "pressResetShowButton");
		Host.Game.Wait(1.1f);
		Assert.Equal(0f, GameObject.Find("popupReset").transform.position.y, 3);
		Assert.NotNull(GameObject.Find("popup_back"));
		// Cancel closes the popup and its backdrop, and the 500 coins are kept.
		Host.Game.Press("popupReset", "pressButtonCancel");
		Host.Game.Wait(1.1f);
		Assert.Null(GameObject.Find("popup_back"));
		Assert.Equal(500, GameDataManager.getCoinScore());

		Host.Game.Press("popupReset", "pressResetShowButton");
		Host.Game.Wait(1.1f);
		Host.Game.Press("popupReset", "pressButtonOk");
		Host.Game.Wait(2.1f);
		// Each Describe line has the key in its second tab-separated field, so PURCHASE_USER must
		// be the only key left.
		Assert.Equal(new[] { "PURCHASE_USER" }, PlayerPrefs.Describe().Select(l => l.Split('\t')[1]));
		Assert.True(GameDataManager.isPurchaseUser());
		// The screen shows defaults without a reload: five bars, the focus on English and the
		// English texts.
		Assert.Equal(5, Lit("bgsound"));
		Assert.Equal(GameObject.Find("english").transform.position.x, GameObject.Find("language_focus").transform.position.x);
		Assert.NotNull(GameObject.Find("board/text_english"));
		Assert.Equal(0f, GameObject.Find("popupMessage").transform.position.y, 3);
		Assert.NotNull(GameObject.Find("popup_back"));
		Host.Game.Press("popupMessage", "pressButtonOk");
		Host.Game.Wait(1.1f);
		// OK on the message sends it back up to y 2 and removes the backdrop.
		Assert.Equal(2f, GameObject.Find("popupMessage").transform.position.y, 3);
		Assert.Null(GameObject.Find("popup_back"));
		Setup.NoErrors();
	}

	[Fact]
	public void VolumesAndLanguageSavedInOneRunAreReadInTheNext()
	{
		string file = Path.GetTempFileName();
		Host.Game.Boot("scene_option", file);
		Press("bgsound", "pressButtonBgSoundMinus", 2);
		Press("efsound", "pressButtonEffectSoundMinus");
		Host.Game.Press("language", "pressButtonSelectChina");

		Host.Game.Boot("scene_option", file);
		Host.Game.Wait(0.1f);
		// Two steps down give music 0.6 and three bars. One step down gives effects 0.8 and four
		// bars.
		Assert.Equal(3, Lit("bgsound"));
		Assert.Equal(4, Lit("efsound"));
		Assert.Equal(0.6f, Setup.Find<AudioSource>("bgm").volume, 3);
		Assert.Equal(GameObject.Find("china").transform.position.x, GameObject.Find("language_focus").transform.position.x);
		Assert.NotNull(GameObject.Find("language/text_china"));
		File.Delete(file);
	}
}
