/*
 * Plays scene_game and checks the flow of items, coins, exp and shop costs. Killed enemies drop
 * pooled items under itemList, and Tommy collects an item by walking near it. The info desk's
 * potion and magnet spend coins scaled by Tommy's level. Play, Enemy, Kill and Landed are the
 * shared steps: boot past the popups, wait for the first enemy, kill it and let its drop land.
 * Coins and Score read the info desk.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
	// A stage played past its loading and start popups, the first-play tutorial off.
	static void Play(params (string key, int value)[] prefs)
	{
		// Prefs are written in order, so this tutorial flag comes last and overrides any value a
		// caller gives for the same key.
		Setup.Boot("scene_game", prefs.Append((GameDataManager.TUTORIAL, GameDataManager.TUTORIAL_OFF)).ToArray());
		Host.Game.Wait(4f);
	}

	// The first enemy on the field, once the gate has sent one.
	static CharNpcController Enemy()
	{
		while (!Setup.Find<Transform>("npcList").Cast<Transform>().Any(t => t.gameObject.activeSelf)) Engine.Frame();
		// Inactive children of npcList are skipped. The loop above steps Engine.Frame until one is
		// active and has no frame limit.
		return Setup.Find<Transform>("npcList").Cast<Transform>().First(t => t.gameObject.activeSelf).GetComponent<CharNpcController>();
	}

	// Killed with its own damage call; its drop comes when it has fallen.
	static void Kill(CharNpcController enemy) { enemy.setHurt(1, 1e6f); Host.Game.Wait(1.2f); }

	static ItemController[] Dropped()
	{
		// Items in STATE_INIT count as pooled, so this lists only drops still in play.
		return Setup.Find<Transform>("itemList").GetComponentsInChildren<ItemController>().Where(i => i.getState() != ItemController.STATE_INIT).ToArray();
	}

	// The item once its pop's arc has come down to the ground.
	static ItemController Landed(ItemController item)
	{
		while (item.getState() == ItemController.STATE_START) Engine.Frame();
		// Returns once the item has left STATE_START. The loop above has no frame limit.
		return item;
	}

	static string Coins() { return Setup.Find<tk2dTextMesh>("infodeskright/coin").text; }

	static ScoreController Score() { return Setup.Find<ScoreController>("infodeskright"); }

	[Fact]
	public void AKilledEnemysDropFloatsUntilTommyWalksNearThenCountsAsACoin()
	{
		Play((GameDataManager.COIN_SCORE, 100));
		Transform ts = GameObject.Find("TS").transform;
		CharNpcController enemy = Enemy();
		Host.Game.Press("heros", "pressButtonMove");
		while (enemy.transform.position.x - ts.position.x > 1f) Engine.Frame();
		// Tommy stops once he is within 1 unit of the enemy. The coins still read 100 after the
		// drop lands, so that distance does not collect the item.
		Host.Game.Press("heros", "releaseButtonMove");
		// The x is read before the kill, and the drop must land within 0.5 of it on either side.
		float x = enemy.transform.position.x;
		Kill(enemy);
		ItemController item = Landed(Dropped().Single());
		Assert.Equal(ItemController.STATE_ON, item.getState());
		Assert.InRange(item.transform.position.x, x - 0.5f, x + 0.5f);
		Assert.Equal("100", Coins());
		Host.Game.Press("heros", "pressButtonMove");
		int before = 0;
		// Walks for up to 300 frames. before holds the coin text from the frame before the item
		// left play, so the check below sees exactly one coin added by the pickup.
		for (int i = 0; i < 300 && item.getState() != ItemController.STATE_INIT; i++) { before = int.Parse(Coins()); Engine.Frame(); }
		Assert.Equal(ItemController.STATE_INIT, item.getState());
		Assert.Equal(before + 1, int.Parse(Coins()));
		Setup.NoErrors();
	}

	[Fact]
	public void AnItemLeftTenSecondsGoesBackToThePoolUncountedAndTheNextDropReusesIt()
	{
		Play((GameDataManager.COIN_SCORE, 100));
		Kill(Enemy());
		ItemController item = Landed(Dropped().Single());
		// The pool size is noted now, so the reuse check below can show that no new item object
		// was made.
		int made = Setup.Find<Transform>("itemList").childCount;
		// At 9 s the item is still on the ground. By 10.2 s it is pooled, and the coins still read
		// 100 because an expired item is not counted.
		Host.Game.Wait(9f);
		Assert.Equal(ItemController.STATE_ON, item.getState());
		Host.Game.Wait(1.2f);
		Assert.Empty(Dropped());
		Assert.Equal("100", Coins());
		// A new drop with the same ItemID must return that same pooled object.
		Setup.Find<ItemManager>("Game").createItem(item.ItemID, 1, new Vector3(3f, -2.5f, 0));
		Assert.Same(item, Dropped().Single());
		Assert.Equal(made, Setup.Find<Transform>("itemList").childCount);
		Setup.NoErrors();
	}

	// Level 11 (saved 10): the magnet costs 11 / 10 + 1 = 2 coins.
	[Fact]
	public void TheMagnetCostsLevelTenthPlusOneAndPullsEveryItemButNeedsTheCoins()
	{
		// Each round reboots. 1 coin is below the magnet's cost of 2, and 100 is enough.
		foreach (int coins in new[] { 1, 100 }) {
			Play((GameDataManager.COIN_SCORE, coins), ("TS_LEVEL", 10));
			ItemManager items = Setup.Find<ItemManager>("Game");
			// 3 stars and 2 coins make the five items the magnet must pull in.
			items.createItem(GameDataManager.ITEM_STAR, 3, new Vector3(4f, -2.5f, 0));
			items.createItem(GameDataManager.ITEM_COIN, 2, new Vector3(3f, -2.5f, 0));
			Host.Game.Wait(0.5f);
			Host.Game.Press("infodeskright", "useMargnet");
			Host.Game.Wait(3f);
			if (coins == 1) {
				Assert.Equal(5, Dropped().Count(i => i.getState() == ItemController.STATE_ON));
				Assert.Equal("1", Coins());
				Assert.Equal(0, Score().UseMagnetCost);
			} else {
				Assert.Empty(Dropped());
				// 100 − 2 for the magnet + 5 for the pulled items = 103. UseMagnetCost records the
				// spend as −2.
				Assert.Equal("" + (100 - 2 + 5), Coins());
				Assert.Equal(-2, Score().UseMagnetCost);
			}
		}
		Setup.NoErrors();
	}

	// Level 5 (saved 4): the potion costs 5 * 2 = 10 coins.
	[Fact]
	public void ThePotionCostsTwiceTommysLevelAndHealsEveryHeroButNeedsTheCoins()
	{
		// 9 coins is one short of the potion's cost of 10.
		foreach (int coins in new[] { 9, 100 }) {
			Play((GameDataManager.COIN_SCORE, coins), ("TS_LEVEL", 4));
			CharHeroController[] heroes = { Setup.Find<CharTSController>("TS"), Setup.Find<CharHeroController>("abu"), Setup.Find<CharHeroController>("tree") };
			foreach (CharHeroController h in heroes) h.setHurt(1, 30f);
			Host.Game.Press("infodeskright", "usePotion");
			Assert.Equal(coins == 9, heroes.All(h => h.HP < h.HpMax));
			Assert.Equal(coins == 100, heroes.All(h => h.HP == h.HpMax));
			// A refused potion leaves 9 coins and a cost of 0. A bought one leaves 100 − 10 = 90
			// and records −10.
			Assert.Equal(coins == 9 ? "9" : "90", Coins());
			Assert.Equal(coins == 9 ? 0 : -10, Score().UsePotionCost);
		}
		Setup.NoErrors();
	}

	// 2 minutes on, the gate's reward doubles (3x before); the result shows it and what the potion and magnet cost.
	[Fact]
	public void AGateFallenAfterTwoMinutesPaysTwiceItsRewardSavedAtOnceAndTheResultShowsTheCosts()
	{
		Play((GameDataManager.COIN_SCORE, 100));
		// The enemy manager is set to STATE_NONE before the 121 s wait, which passes the 2-minute
		// mark.
		Setup.Find<EnemyManager>("Game").setState(EnemyManager.STATE_NONE);
		Host.Game.Wait(121f);
		int coins = int.Parse(Coins());
		Host.Game.Press("infodeskright", "usePotion");
		Host.Game.Press("infodeskright", "useMargnet");
		Setup.Find<GateNpcController>("gate").setHurt(1, 1e6f, 1, 0);
		int reward = GameDataManager.getGateInfo(1, 0).Reward * 2;
		// With no TS_LEVEL saved, Tommy is level 1. The potion costs 1 × 2 = 2 and the magnet 1 /
		// 10 + 1 = 1, and the doubled reward is saved as soon as the gate falls.
		Assert.Equal(coins - 2 - 1 + reward, GameDataManager.getCoinScore());
		Host.Game.Wait(3.3f);
		Assert.Equal("-2", Setup.Find<tk2dTextMesh>("popupResult/potionCost").text);
		Assert.Equal("-1", Setup.Find<tk2dTextMesh>("popupResult/magnetCost").text);
		Assert.Equal("" + reward, Setup.Find<tk2dTextMesh>("popupResult/stageReward").text);
		Assert.Equal("very good", Setup.Find<tk2dSprite>("popupResult/timeTextSprite").spriteName);
		Setup.NoErrors();
	}

	// Level 1 needs 30 exp; a level-1 enemy gives 3. Chapter 1 stops at saved level Def.HERO_LEVEL_MAX[0].
	[Fact]
	public void KillsFillTheExpBarAndAFullBarSavesALevelUpUpToTheChaptersMaximum()
	{
		Play();
		HeroController heroes = Setup.Find<HeroController>("heros");
		// 27 of 30 exp fills 0.9 of the bar's height.
		heroes.addExpValue(27);
		Assert.Equal(0.9f, Setup.Find<tk2dClippedSprite>("level/exp").ClipRect.height, 3);
		Assert.Equal(27, GameDataManager.getHeroExp());
		// The kill's 3 exp brings the bar to exactly 30. Exp resets to 0 and the saved level goes
		// from 0 to 1, which shows as level 2.
		Kill(Enemy());
		Assert.Equal(1, GameDataManager.getHeroLevel(GameDataManager.HERO_TS));
		Assert.Equal(0, GameDataManager.getHeroExp());
		Assert.Equal("2", Setup.Find<tk2dTextMesh>("level/leveltxt").text);
		Assert.Equal(2, Setup.Find<CharTSController>("TS").LEVELInfo.Level);

		// At the chapter's maximum, a full level's worth of exp must not raise the saved level.
		Play(("TS_LEVEL", Def.HERO_LEVEL_MAX[0]));
		Setup.Find<HeroController>("heros").addExpValue(GameDataManager.getLevelInfoList(Def.HERO_LEVEL_MAX[0]).Exp);
		Assert.Equal(Def.HERO_LEVEL_MAX[0], GameDataManager.getHeroLevel(GameDataManager.HERO_TS));
		Setup.NoErrors();
	}

	// Coins and exp are saved at most once in 10 s; leaving the stage saves the rest.
	[Fact]
	public void CoinsSpentAndExpGainedJustBeforeLeavingAreSaved()
	{
		Play((GameDataManager.COIN_SCORE, 100));
		HeroController heroes = Setup.Find<HeroController>("heros");
		// Two potions at level 1 cost 2 each, so 100 − 4 = 96, and two 3-exp gains make 6. Leaving
		// the stage must save both within the 10 s window.
		for (int i = 0; i < 2; i++) {
			Host.Game.Press("infodeskright", "usePotion");
			heroes.addExpValue(3);
		}
		Host.Game.Press("Game", "pressPopupPause");
		Host.Game.Wait(1.1f);
		Host.Game.Press("popupPause", "pressButtonExit");
		Host.Game.Wait(1.1f);
		Assert.Equal("scene_stage", Application.loadedLevelName);
		Assert.Equal(96, GameDataManager.getCoinScore());
		Assert.Equal(6, GameDataManager.getHeroExp());
		Setup.NoErrors();
	}
}
