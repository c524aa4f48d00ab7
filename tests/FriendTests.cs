/*
 * Checks the friend scene by booting with chosen PlayerPrefs, pressing card buttons through
 * Host.Game, and then reading back the saved prefs, text meshes, sprites, model textures and
 * playing animations. Text, Plays and Pref look things up by path. Pref returns -1 for a missing
 * key, which lets a test tell a purchase that was never saved apart from a saved zero. Every card
 * shows one more than the saved level, so ABU_LEVEL 9 reads "10" and TS_LEVEL 4 reads "5".
 */
using UnityEngine;
using Xunit;

public class FriendTests
{
	static string Text(string path) { return Setup.Find<tk2dTextMesh>(path).text; }
	/// <summary>
	/// The -1 default is what BuyingNeeds relies on to prove that TOMMY_BUY_2 was never written.
	/// </summary>
	static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }
	static bool Plays(string path, string clip) { return Setup.Find<Animation>(path).IsPlaying(clip); }

	[Fact]
	public void MenuOpensFriendCardsShowingSavedLevelsPricesBarsAndModels()
	{
		Setup.Boot("scene_main", ("ABU_LEVEL", 9), ("TREE_LEVEL", 20));
		Host.Game.Wait(1.2f);
		Host.Game.Press("btn_friend", "pressGotoScene");
		Host.Game.Wait(1.2f);
		Assert.Equal("scene_friend", Application.loadedLevelName);
		Assert.Equal("10", Text("abu/level"));
		Assert.Equal("ABU", Text("abu/name"));
		Assert.Equal("1000", Text("abu/price"));
		// The attack bar width is a percentage: 28 × 1.25 / (206 × 1.6) × 100 = 35 / 329.6 × 100,
		// about 10.62.
		Assert.Equal(28 * 1.25f / (206 * 1.6f) * 100, Setup.Find<tk2dSlicedSprite>("abu/ap").dimensions.x, 3);
		Assert.Equal("Abu256_level2", GameObject.Find("abu/model").renderer.material.GetTexture("_MainTex").name);
		Assert.NotNull(GameObject.Find("abu/model/abu_prob_02"));
		Assert.Null(GameObject.Find("abu/model/abu_prob_03"));
		Assert.Equal("tree_big", Setup.Find<tk2dSprite>("tree/model").spriteName);
		Assert.Equal("PILO", Text("pilo/name"));
		Assert.True(Plays("pilo/model", "idle"));
		// The field starts on its idle clip and has switched to walk one second later.
		Assert.True(Plays("field", "idle"));
		Host.Game.Wait(1f);
		Assert.True(Plays("field", "walk"));
		Setup.NoErrors();
	}

	[Fact]
	public void UpgradePaysThePriceSavesTheLevelAndJumpsUntilCoinsRunShort()
	{
		// With 1000 coins and Pilo at 8, one upgrade leaves 100 coins and saves level 9, so this
		// upgrade costs 900. It also swaps in the level2 texture and the prob_02 part.
		Setup.Boot("scene_friend", ("COIN_SCORE", 1000), ("PILO_LEVEL", 8));
		Host.Game.Press("pilo", "upgradeFriend");
		Assert.Equal(100, Pref("COIN_SCORE"));
		Assert.Equal(9, Pref("PILO_LEVEL"));
		Assert.Equal("10", Text("pilo/level"));
		Assert.Equal("Pilo_256_level2", GameObject.Find("pilo/model").renderer.material.GetTexture("_MainTex").name);
		Assert.NotNull(GameObject.Find("pilo/model/pilo_prob_02"));
		Assert.True(Plays("pilo/model", "jump"));
		Host.Game.Wait(1.1f);
		Assert.True(Plays("pilo/model", "idle"));

		// With only 100 coins left, a second press changes neither pref, so the upgrade is refused
		// without charging anything.
		Host.Game.Press("pilo", "upgradeFriend");
		Assert.Equal(100, Pref("COIN_SCORE"));
		Assert.Equal(9, Pref("PILO_LEVEL"));
		Setup.NoErrors();
	}

	[Fact]
	public void AtTheChaptersMaximumThePopupShowsAndOkClosesIt()
	{
		// Without CHAPTER_INFO, level 30 is a cap: coins and level stay the same, and the popup
		// slides to y 0. Ok sends it back to y 2 and removes popup_back.
		Setup.Boot("scene_friend", ("COIN_SCORE", 5000), ("ABU_LEVEL", 30));
		Host.Game.Press("abu", "upgradeFriend");
		Host.Game.Wait(1f);
		Assert.Equal(30, Pref("ABU_LEVEL"));
		Assert.Equal(5000, Pref("COIN_SCORE"));
		Assert.Equal(0f, GameObject.Find("popupUpgradeMax").transform.position.y, 3);
		Assert.NotNull(GameObject.Find("popupUpgradeMax/popup_back"));
		Host.Game.Press("popupUpgradeMax", "pressButtonOk");
		Host.Game.Wait(1f);
		Assert.Equal(2f, GameObject.Find("popupUpgradeMax").transform.position.y, 3);
		Assert.Null(GameObject.Find("popupUpgradeMax/popup_back"));

		// With CHAPTER_INFO 2, the same level 30 upgrades to 31, and 5000 − 1900 = 3100 coins are
		// spent.
		Setup.Boot("scene_friend", ("COIN_SCORE", 5000), ("ABU_LEVEL", 30), ("CHAPTER_INFO", 2));
		Host.Game.Press("abu", "upgradeFriend");
		Assert.Equal(31, Pref("ABU_LEVEL"));
		Assert.Equal(1900, Pref("COIN_SCORE"));
		Setup.NoErrors();
	}

	[Fact]
	public void TommyCardsShowNamePriceLevelAndTheCaseUntilBought()
	{
		Setup.Boot("scene_friend", ("TS_LEVEL", 4), ("TOMMY_BUY_2", 1));
		Assert.Equal("KNIGHT", Text("tommy02/name"));
		Assert.Equal("3000", Text("tommy02/price"));
		Assert.Equal("5", Text("tommy02/level"));
		// Expected width: 18 × 1.2 / (206 × 1.3) × 100 = 21.6 / 267.8 × 100, about 8.07.
		Assert.Equal(18 * 1.2f / (206 * 1.3f) * 100, Setup.Find<tk2dSlicedSprite>("tommy02/ap").dimensions.x, 3);
		Assert.Equal("product_knight", Setup.Find<tk2dSprite>("tommy02/case").spriteName);
		// TOMMY_BUY_2 set to 1 removes the case from the tommy03 card. The tommy01 card never has
		// one.
		Assert.Null(GameObject.Find("tommy03/case"));
		Assert.Null(GameObject.Find("tommy01/case"));
		Assert.True(Plays("tommy02/model", "idle"));
		Setup.NoErrors();
	}

	[Fact]
	public void BuyingNeedsTheCoinsAndTheSelectedFormIsTheOneTheMenuShows()
	{
		// Buying tommy02 takes 3000 of the 4000 coins and saves TOMMY_BUY_1. The 1000 left cannot
		// pay for tommy03, so TOMMY_BUY_2 stays unset and its case stays on.
		Setup.Boot("scene_friend", ("COIN_SCORE", 4000));
		Host.Game.Press("tommy02", "buyTommy");
		Assert.Equal(1000, Pref("COIN_SCORE"));
		Assert.Equal(1, Pref("TOMMY_BUY_1"));
		Assert.Null(GameObject.Find("tommy02/case"));
		Host.Game.Press("tommy03", "buyTommy");
		Assert.Equal(1000, Pref("COIN_SCORE"));
		Assert.Equal(-1, Pref("TOMMY_BUY_2"));
		Assert.NotNull(GameObject.Find("tommy03/case"));

		// Selecting tommy02 stores 1, and the main scene then shows only that figure.
		Host.Game.Press("tommy02", "selectTommy");
		Assert.Equal(1, GameDataManager.getTommySelect());
		Host.Game.Press("go_back", "pressGotoScene");
		Host.Game.Wait(1.1f);
		Assert.Equal("scene_main", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("figures/tommy/tommy02"));
		Assert.Null(GameObject.Find("figures/tommy/tommy01"));
		Setup.NoErrors();
	}
}
