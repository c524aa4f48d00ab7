using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	/// <summary>
	/// Finders resolve the object by name at each call, so they still work after a test boots a new
	/// scene.
	/// </summary>
	static GameController Game() { return Setup.Find<GameController>("Game"); }
	static EnemyManager Manager() { return Setup.Find<EnemyManager>("Game"); }
	static HeroController Party() { return Setup.Find<HeroController>("heros"); }
	static CharHeroController Tommy() { return Party().getHerosListAll()[GameDataManager.HERO_TS]; }
	static float PartyHp() { return Party().getHerosListAll().Sum(h => h.HP); }

	// A stage played past its loading and start popups, every hero at the level given.
	static void Play(int stage = 1, int level = 0)
	{
		// Every hero's level key gets the same level, and the tutorial is turned off so no popup
		// stops the stage.
		Setup.Boot("scene_game", GameDataManager.HERO_NAME.Select(n => (n + GameDataManager.LEVEL, level))
			.Concat(new[] { (GameDataManager.TUTORIAL, GameDataManager.TUTORIAL_OFF), (GameDataManager.STAGE, stage) }).ToArray());
		// 4 s covers the loading popup (1.2 s) and the start popup (2.8 s more), as
		// LoadingThenStartThenPlay times them.
		Host.Game.Wait(4f);
	}

	// The enemies in npcList (the pool's too unless only the active ones are asked for).
	static CharNpcController[] Npcs(bool active = true)
	{
		// The children of npcList are the enemies; the inactive ones are those waiting in the
		// pool.
		return Setup.Find<Transform>("npcList").Cast<Transform>().Where(t => !active || t.gameObject.activeSelf).Select(t => t.GetComponent<CharNpcController>()).ToArray();
	}

	// An enemy put on a line at x as the waves put them (from the pool or made).
	static CharNpcController Send(int id, float x, int size = 1, int level = 1, int line = 3)
	{
		Manager().createNpc(line, id, size, level, true, new Vector3(x, Manager().getLinesPosit(line).y, 0));
		// The enemy is looked up before the frame below moves it, so the exact comparison with x
		// still holds.
		CharNpcController npc = Npcs().Last(n => n.NpcID == id && n.transform.position.x == x);
		Engine.Frame();
		return npc;
	}

	// Runs frames until the condition holds, at most the given seconds; tells whether it came.
	static bool Until(float seconds, Func<bool> condition)
	{
		// A second here is 30 frames. The condition is read once more after the loop, so one
		// reached on the last frame still passes; with 0 seconds no frame runs.
		for (int i = 0; i < seconds * 30 && !condition(); i++) Engine.Frame();
		return condition();
	}

	// The stars and coins lying on the ground.
	static int Drops()
	{
		// Items still in STATE_INIT are not counted as drops.
		return Setup.Find<Transform>("itemList").Cast<Transform>().Count(t => t.gameObject.activeSelf && t.GetComponent<ItemController>().getState() != ItemController.STATE_INIT);
	}

	static bool Shown(string name) { return GameObject.Find(name + "(Clone)") != null; }

	[Fact]
	public void WavesSendTheStageFilesEnemiesOneEachNextSecondsAtTheirLevelOnTheLinesOfTheirSize()
	{
		// stage 1-10: moongchi, bottle and can at level 10; size 1 till 60 s, then 2, then 3; one every 3.8 s
		Setup.Boot("scene_game", (GameDataManager.TUTORIAL, GameDataManager.TUTORIAL_OFF), (GameDataManager.STAGE, 10));
		Host.Game.Wait(1.5f);
		// Ids 0, 1 and 2 must each be pooled exactly ten times; any other count maps to -1 and
		// breaks the equality.
		Assert.Equal(new[] { 0, 1, 2 }, Npcs(false).GroupBy(n => n.NpcID).Select(g => g.Count() == 10 ? g.Key : -1).OrderBy(i => i));
		Assert.Empty(Npcs());
		Assert.True(Until(3f, () => Npcs().Length == 1));
		Host.Game.Wait(3.7f);
		Assert.Single(Npcs());
		Host.Game.Wait(0.3f);
		Assert.Equal(new[] { 0, 1 }, Npcs().OrderBy(n => n.transform.position.x).Select(n => n.LineID));
		Assert.All(Npcs(), n => Assert.Equal((9, 1), (n.Level, n.TypeID)));
		// This wait goes past the 60 s mark, into the wave that sends size 2.
		Host.Game.Wait(60f);
		CharNpcController[] second = Npcs().Where(n => n.TypeID == 2).ToArray();
		Assert.NotEmpty(second);
		Assert.All(second, n => Assert.Equal((10, true), (n.Level, n.LineID >= 3 && n.LineID <= 5)));
		Setup.NoErrors();
	}

	[Fact]
	public void AnEnemyWalksToTheHeroesHitsThemTakesTheirDamageAndDiesIntoItsRewardAndExp()
	{
		Play();
		float hp = PartyHp();
		CharNpcController can = Send(0, -3.3f, level: 30);
		Assert.True(Until(5f, () => can.getState() == CharNpcController.STATE_ATTACK));
		// It walked left from where it was sent before it began to attack.
		Assert.True(can.transform.position.x < -3.3f);
		Assert.True(Until(15f, () => PartyHp() < hp));

		// away from the heroes: a hit knocks it back in red, poison and ground take their value over 3 s, slowing it
		can = Send(0, 2f, level: 30);
		float x = can.transform.position.x, full = can.HP;
		can.setHurt(1, 20f, 1, 0.02f);
		Assert.Equal(Color.red, can.aniObj.GetComponent<SkinnedMeshRenderer>().material.color);
		Engine.Frame();
		// 0.02 is the knock-back; one frame of walking (MoveSpeed.x / 30) takes part of it back.
		Assert.Equal(x + 0.02f - can.charinfo.MoveSpeed.x / 30, can.transform.position.x, 3);
		Assert.Equal(full - 10.811f, can.HP, 3);	// 20 x 20 / (20 + 17, the can's DP at level 30)
		full = can.HP;
		can.setHurtPoison(true, 1, 30f);
		GameObject poison = can.transform.Find("particle_toto_poison(Clone)").gameObject;
		Assert.True(poison.activeSelf);
		Host.Game.Wait(3.2f);
		Assert.Equal(full - 19.149f, can.HP, 2);	// 30 x 30 / (30 + 17)
		Assert.False(poison.activeSelf);
		full = can.HP;
		can.setHurtBottom(true, null, 1, 30f);
		Host.Game.Wait(0.1f);
		x = can.transform.position.x;
		Host.Game.Wait(0.5f);
		// Over 0.5 s on the ground it walks at 0.75 of its speed.
		Assert.Equal(x - 0.75f * 0.5f * can.charinfo.MoveSpeed.x, can.transform.position.x, 3);
		Host.Game.Wait(2.7f);
		Assert.False(can.getHurtBottom());
		Assert.Equal(full - 19.149f, can.HP, 2);	// a third of it each second, three times

		// its death: its reward drops, Tommy gets its exp, it goes back to the pool
		int items = Drops();
		// 1e6 is far above any HP, so the hit always kills.
		can.setHurt(1, 1e6f, 1, 0);
		Host.Game.Wait(1.1f);
		Assert.False(can.gameObject.activeSelf);
		Assert.True(Drops() > items);
		Assert.Equal(1, Party().KillMonsterNum);
		// An enemy sent at level 30 is read at index 29. The bar's height is its reward exp over
		// the Exp of index 0, the level Tommy plays at here.
		float exp = (float)GameDataManager.getLevelInfoList(29).Rw_exp / GameDataManager.getLevelInfoList(0).Exp;
		Assert.Equal(exp, Setup.Find<tk2dClippedSprite>("level/exp").ClipRect.height, 3);

		// one that walks past the left edge leaves its line, giving nothing
		can = Send(0, GameObject.Find("leftPositHero").transform.position.x - 0.6f);
		Host.Game.Wait(0.1f);
		Assert.False(can.gameObject.activeSelf);
		Assert.Equal(1, Party().KillMonsterNum);
		Setup.NoErrors();
	}

	// Each kind near the party hurts it its own way: a hit, a splash, a lob, a hazard, a stumble, a fly, a suck.
	[Theory]
	[InlineData(0, "particle_can_shot")]
	[InlineData(1, "particle_moongchi_shot")]
	[InlineData(2, "bullet_bottle_01")]
	[InlineData(3, "particle_apple_hurt")]
	[InlineData(4, "bullet_hambuger_bottom")]
	[InlineData(5, "particle_chicken_hurt")]
	[InlineData(6, "bullet_fly")]
	[InlineData(7, "bullet_suck")]
	[InlineData(8, "particle_roach_hurt")]
	public void EachEnemyAttacksAsItsKindDoes(int id, string sign)
	{
		Play();
		float hp = PartyHp();
		CharNpcController npc = Send(id, -3.2f, level: 30);
		Assert.True(Until(15f, () => Shown(sign)));
		Assert.True(Until(5f, () => PartyHp() < hp));
		// The moongchi's splash ends it: it is dead by the time the party is hurt.
		if (id == 1) Assert.Equal(CharNpcController.STATE_DIE, npc.getState());
		if (id == 5) Assert.Contains(Party().getHerosListAll(), h => h.getState() == CharHeroController.STATE_STRUMBLUE);
		Setup.NoErrors();
	}

	[Fact]
	public void ABigCockroachDiesIntoEggsThatHatchSmallOnes()
	{
		Play();
		// Up to ten big roaches are killed, since one death is not counted on to leave a
		// hatchling. The loop stops as soon as a TypeID 0 enemy is active.
		for (int i = 0; i < 10 && !Npcs().Any(n => n.TypeID == 0); i++) {
			CharNpcController roach = Send(8, 2f, size: 2, level: 5);
			roach.setHurt(1, 1e6f, 1, 0);
			Host.Game.Wait(1.5f);
		}
		CharNpcController young = Npcs().First(n => n.TypeID == 0);
		Assert.Equal((8, 0, 4), (young.NpcID, young.LineID, young.Level));
		Setup.NoErrors();
	}

	[Fact]
	public void EnemyBulletsFlyHitTheHeroesWhereTheyLandAndGoBackToTheirPool()
	{
		Play();
		BulletManager bullets = Setup.Find<BulletManager>("Game");
		CharHeroController ts = Tommy();
		Vector3 from = new Vector3(ts.transform.position.x + 1.2f, 0.5f, 0);
		float hp = ts.HP;
		bullets.createBulletNpc(0, 1, 5, 20f, from, ts.gameObject);
		GameObject bottle = GameObject.Find("bullet_bottle_01(Clone)");
		Host.Game.Wait(0.3f);
		// After 0.3 s the bottle must have left its starting point.
		Assert.NotEqual(from, bottle.transform.position);
		Assert.True(Until(5f, () => !bottle.activeSelf));
		Assert.True(ts.HP < hp);
		bullets.createBulletNpc(0, 1, 5, 20f, from, ts.gameObject);
		// The same object is active again: a new bottle comes back out of the pool.
		Assert.True(bottle.activeSelf);

		// a hamburger leaves a hazard where it lands, which hurts three times; a fly stays on its hero and bites three times
		hp = ts.HP;
		bullets.createBulletNpc(1, 1, 5, 20f, from, ts.gameObject);
		Assert.True(Until(3f, () => Shown("bullet_hambuger_bottom")));
		GameObject bottom = GameObject.Find("bullet_hambuger_bottom(Clone)");
		Assert.True(Until(5f, () => !bottom.activeSelf));
		Assert.True(ts.HP < hp);
		hp = ts.HP;
		// The fly is made at the hero's top object.
		bullets.createBulletNpc(3, 0, 5, 20f, ts.TopObj.transform.position, ts.gameObject);
		GameObject fly = GameObject.Find("bullet_fly(Clone)");
		Engine.Frame();
		// One bite is measured over the first frame; the three bites together must come to three
		// times it.
		float bite = hp - ts.HP;
		Host.Game.Wait(3.5f);
		Assert.False(fly.activeSelf);
		Assert.Equal(hp - 3 * bite, ts.HP, 2);
		Setup.NoErrors();
	}

	[Fact]
	public void TheGateHasItsStagesHpOnTheBoardAndTheHeroesMarchingOnItWearItDown()
	{
		Play(stage: 5);
		GateNpcController gate = Setup.Find<GateNpcController>("gate");
		GateInfo info = GameDataManager.getGateInfo(1, 4);
		Assert.Equal(info.HP, gate.HP);
		Assert.Equal("icon_gate", Setup.Find<tk2dSprite>("battleboard/enemyIcon").spriteName);
		Host.Game.Press("heros", "pressButtonMove");
		Assert.True(Until(30f, () => gate.HP < info.HP));
		// The board's bar width is the gate's remaining fraction of its HP.
		Assert.Equal(gate.HP / info.HP, Setup.Find<tk2dClippedSprite>("battleboard/enemyHpBar").ClipRect.width, 3);

		// Pilo's stun hits with two arguments; below half its HP the gate shakes three times as fast
		float hp = gate.HP;
		gate.setHurt(1, 50f);
		Assert.Equal(hp - 41.667f, gate.HP, 2);	// 50 x 50 / (50 + 10, the gate's DP)
		// Each hit takes a fifth of the gate's HP, so it crosses half in at most three hits.
		while (gate.HP > info.HP / 2) { gate.setHurt(1, info.HP / 5, 1, 0); Engine.Frame(); }
		Assert.Equal(3f, gate.gateList[GateNpcController.GATE_BODY].animation["gate@idle"].speed);
		Setup.NoErrors();
	}

	[Fact]
	public void AtStage30TheGatesFallBringsTheBossWhoVolleysOrStumblesThenItsDeathClearsTheStage()
	{
		Play(stage: 30, level: 29);
		Setup.Find<GateNpcController>("gate").setHurt(1, 1e6f, 1, 0);
		Assert.Equal(GameController.STATE_ON, Game().getState());
		// The fallen gate is gone from the scene, not only hidden.
		Assert.Null(GameObject.Find("gate"));
		Engine.Frame();
		CharNpcController boss = Npcs().Single(n => n.NpcID == 9);
		Assert.Equal((6, 29), (boss.LineID, boss.Level));
		Assert.Equal("icon_boss", Setup.Find<tk2dSprite>("battleboard/enemyIcon").spriteName);

		float x = boss.transform.position.x;
		Host.Game.Wait(4.8f);
		// It walks left for the whole 4.8 s, at its speed, to one decimal.
		Assert.Equal(x - 4.8f * boss.charinfo.MoveSpeed.x, boss.transform.position.x, 1);
		Assert.Equal(CharNpcController.STATE_MOVE_LEFT, boss.getState());
		Host.Game.Press("heros", "pressButtonMove");
		Until(20f, () => Tommy().transform.position.x > 2f);
		Host.Game.Press("heros", "releaseButtonMove");
		string[] volley = { "bullet_boss_can", "bullet_boss_bottle", "bullet_boss_moongchi", "bullet_boss_apple", "bullet_boss_hambuger", "bullet_boss_chicken" };
		bool volleyed = false, stumbled = false;
		// (the party kept alive by potions meanwhile)
		Assert.True(Until(60f, () => { Party().usePotion(); return (volleyed |= volley.All(Shown)) & (stumbled |= Shown("bullet_boss_stumble")); }));

		// (the kills counted up to the frame of its death: the friends may fell another enemy meanwhile)
		boss.setHurt(1, 1e6f, 1, 0);
		int kills = 0;
		// The count is taken each frame until the clear, so it holds the kills from just before
		// the boss died.
		Assert.True(Until(1.1f, () => { bool clear = Game().getState() == GameController.STATE_CLEAR; if (!clear) kills = Party().KillMonsterNum; return clear; }));
		Assert.Equal(kills + 1, Party().KillMonsterNum);
		Setup.NoErrors();
	}

	[Fact]
	public void TheWavePickTakesTheWaveOfTheElapsedTimeThenARowByItsPercent()
	{
		// stage 1-10: waves end at 60, 150 and 9999 s; each has rows of 50, 30 and 20 %
		StageWave waves = GameDataManager.getStageWave(1, 10);
		// A wave's end time belongs to it: 60 is still wave 1, and 60.1 is wave 2.
		foreach ((float time, int wave) in new[] { (0f, 1), (60f, 1), (60.1f, 2), (150f, 2), (151f, 3), (1e5f, 3) })
			Assert.Equal(wave, waves.getWaveInfo(time).Wave);
		// A fixed seed makes the counts repeat; the ranges sit around 500, 300 and 200 of 1000.
		UnityEngine.Random.seed = 5;
		int[] rows = new int[3];
		// Wave 2's rows are numbered 4 to 6, so Num - 4 gives 0 to 2.
		for (int i = 0; i < 1000; i++) rows[waves.getWaveInfo(70f).Num - 4]++;
		Assert.InRange(rows[0], 450, 570);
		Assert.InRange(rows[1], 250, 350);
		Assert.InRange(rows[2], 150, 240);

		// the tables' dotted numbers read the same where a comma separates decimals
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma, so "3.8" would parse wrong if the tables followed
		// the current culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { Assert.Equal(3.8f, GameDataManager.getStageWave(1, 10).getWaveInfo(0f).Next); }
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void TheRewardPickDrawsAnItemOfTheGroupByItsPercent()
	{
		// RW_002: 2 stars (60 %) or 2 coins (40 %)
		UnityEngine.Random.seed = 5;
		RewardInfo[] draws = Enumerable.Range(0, 1000).Select(i => GameDataManager.getReward("RW_002")).ToArray();
		Assert.All(draws, r => Assert.Equal(("RW_002", 2), (r.ID, r.Count)));
		// 60 % of 1000 draws is 600, give or take 60.
		Assert.InRange(draws.Count(r => GameDataManager.getItemID(r.Item) == GameDataManager.ITEM_STAR), 540, 660);
		// Every draw must name an item that getItemID knows (>= 0).
		Assert.Equal(1000, draws.Count(r => GameDataManager.getItemID(r.Item) >= 0));
	}
}
