/*
 * Tests that drive the coin shop scene like a player, using Host.Game presses, waits and key
 * events after Setup.Boot loads the scene with the given saved prefs. They then check text meshes,
 * popup positions and states, prefs and GameDataManager. Answer solves the quiz printed in the
 * popup, and Buy chains the quiz, the two UI_BUY presses and the billing result.
 * GoogleIAB.payNextPurchase or a raised GoogleIABManager event decides whether a purchase
 * succeeds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BuyTests
{
	// Presses coin pack N, lets the quiz slide in and taps an answer, the right one or not, as the player works it out.
	static void Answer(int pack, bool right)
	{
		// Packs are counted from zero here, while the object names start at one, so pack 0 presses
		// coin01.
		Host.Game.Press("coin0" + (pack + 1), "pressButton");
		Host.Game.Wait(1.1f);
		// The quiz reads "aXb+c=", and splitting on X, + and = gives a, b, c and a trailing empty
		// part; "3X4+5=" yields 3, 4 and 5, so the expected answer is 17.
		string[] q = Setup.Find<tk2dTextMesh>("pgPopup/quiz").text.Split('X', '+', '=');
		string value = (int.Parse(q[0]) * int.Parse(q[1]) + int.Parse(q[2])).ToString();
		// The test taps the first of the four answers whose text matches the value when right is
		// true, or the first that does not match when it is false; First throws if no answer fits.
		int i = Enumerable.Range(1, 4).First(n => (Setup.Find<tk2dTextMesh>("pgPopup/answer" + n + "/text").text == value) == right);
		Host.Game.Press("pgPopup/answer" + i, "pressButton");
	}

	// Boots the shop with these coins and language, and buys pack N up to the billing's answer (paid for, or not).
	static void Buy(int pack, int coins, int language, bool paid)
	{
		Setup.Boot("scene_buy", ("COIN_SCORE", coins), ("LANGUAGE_ID", language));
		// This must come before the purchase starts so the billing stub answers it as paid;
		// without it the purchase fails.
		if (paid) GoogleIAB.payNextPurchase();
		Host.Game.Wait(1.2f);
		Answer(pack, true);
		// The first UI_BUY press only opens the confirm popup; the second press, after the 1.1 s
		// slide, places the order, and after 2.1 s the loading object must be gone.
		Host.Game.Press("UI_BUY", "pressButtonStart");
		Assert.Equal(PopupController.STATE_SHOW, Setup.Find<PopupBuyConformController>("popupBuyConform").getState());
		Host.Game.Wait(1.1f);
		Host.Game.Press("UI_BUY", "pressButtonStart");
		Host.Game.Wait(2.1f);
		Assert.Null(GameObject.Find("loading"));
	}

	/// <summary>
	/// GameObject.Find returns null for inactive objects, so this throws instead of returning false
	/// when the message popup is not active.
	/// </summary>
	static bool Shown(string text) { return GameObject.Find("popupMessage/" + text).renderer.enabled; }

	[Fact]
	public void ShopShowsTheSavedCoinsAndThePacksAndEscapeLeaves()
	{
		Setup.Boot("scene_buy", ("COIN_SCORE", 1234));
		Host.Game.Wait(1.2f);
		Assert.Equal("scene_buy", PlayerPrefs.GetString("PLAY_SCENE"));
		Assert.True(Setup.Find<AudioSource>("bgm").isPlaying);
		Assert.Equal("1234", Setup.Find<tk2dTextMesh>("my_coin").text);
		Assert.Equal("$4.99", Setup.Find<tk2dTextMesh>("coin03/cost").text);
		Assert.Equal("150000", Setup.Find<tk2dTextMesh>("coin03/value").text);
		// The last argument is the number of decimal places compared, so 0.6 only has to match to
		// three places.
		Assert.Equal(0.6f, GameObject.Find("board").transform.position.y, 3);
		Host.Game.Key("Escape");
		Host.Game.Wait(1.1f);
		Assert.Equal("scene_main", Application.loadedLevelName);
		Setup.NoErrors();
	}

	[Fact]
	public void TheRightAnswerOpensTheConfirmAndAWrongOneClosesThePopups()
	{
		Setup.Boot("scene_buy");
		Answer(0, true);
		Assert.Equal("effect_9", Setup.Effect());
		Host.Game.Wait(1.1f);
		Assert.Equal(PopupController.STATE_START, Setup.Find<PopupBuyConformController>("popupBuyConform").getState());
		Assert.Equal(0f, GameObject.Find("popupBuyConform").transform.position.y, 3);

		Setup.Boot("scene_buy");
		Answer(0, false);
		Assert.Equal("effect_10", Setup.Effect());
		// The wrong answer closes the backdrop at once, and after 1.1 s the quiz popup has slid
		// down to y -2.
		Assert.Null(GameObject.Find("bg_popup"));
		Host.Game.Wait(1.1f);
		Assert.Equal(-2f, GameObject.Find("pgPopup").transform.position.y, 3);
		Setup.NoErrors();
	}

	[Fact]
	public void AnUnpaidPurchaseFailsInTheSavedLanguageAndKeepsTheCoins()
	{
		Buy(1, 500, Constant.LANGUAGE_ID_CHINA, false);
		Assert.True(Shown("fail_china"));
		Assert.False(Shown("success_china"));
		Assert.Equal("[purchaseFailed]", Setup.Find<tk2dTextMesh>("add_msg").text);
		Assert.Equal(500, GameDataManager.getCoinScore());
		Assert.False(GameDataManager.isPurchaseUser());
		Setup.NoErrors();
	}

	[Fact]
	public void APaidPurchaseAddsThePacksCoinsAndIsConsumed()
	{
		Buy(2, 500, Constant.LANGUAGE_ID_ENGLISH, true);
		Assert.Equal(500 + Def.PURCHASE_VALUE[2], PlayerPrefs.GetInt("COIN_SCORE"));
		Assert.Equal((500 + Def.PURCHASE_VALUE[2]).ToString(), Setup.Find<tk2dTextMesh>("my_coin").text);
		Assert.True(Shown("success_english"));
		Assert.Equal("[success:P&C]", Setup.Find<tk2dTextMesh>("add_msg").text);
		Assert.True(GameDataManager.isPurchaseUser());
		Setup.NoErrors();
	}

	[Fact]
	public void BillingNotSupportedAndAFailedQueryShowTheFailure()
	{
		Setup.Boot("scene_buy", ("COIN_SCORE", 500), ("LANGUAGE_ID", Constant.LANGUAGE_ID_KOREA));
		GoogleIABManager.billingNotSupportedEvent("billing unavailable");
		Assert.True(Shown("fail_korea"));
		Assert.Equal("[NotSupported]", Setup.Find<tk2dTextMesh>("add_msg").text);
		GoogleIABManager.queryInventoryFailedEvent("query failed");
		Assert.Equal("[InventoryFailed]", Setup.Find<tk2dTextMesh>("add_msg").text);
		Assert.Equal(500, GameDataManager.getCoinScore());
		Setup.NoErrors();
	}
}
