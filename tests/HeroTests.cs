/*
 * Tests the heroes inside a game scene: Tommy's bullet for each form, walking and stumbling,
 * friends acting alone with bullets chosen by level, hurting, falling, potions, and the tree's
 * fall and revival. Play always appends TUTORIAL_OFF. Until advances at most 30 frames per
 * requested second. Pooled finds clones under a container whether they are active or not, so Made
 * only proves something was spawned, and activeSelf tells whether it is still out. Clip names the
 * first enabled animation state, or null if none is.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests
{
	static T Find<T>(string path) where T : class { return Setup.Find<T>(path); }
	static CharTSController TS() { return Find<CharTSController>("TS"); }
	static HeroController Party() { return Find<HeroController>("heros"); }
	static CharHeroController Friend(int id) { return Party().getHerosListAll()[id]; }

	static void Play(params (string key, int value)[] prefs)
	{
		// TUTORIAL_OFF is added after the caller's prefs, so every test here starts with no
		// tutorial.
		Setup.Boot("scene_game", prefs.Append((GameDataManager.TUTORIAL, GameDataManager.TUTORIAL_OFF)).ToArray());
		Host.Game.Wait(4f);
	}

	// Runs frames until the condition holds (at most the given seconds).
	static bool Until(Func<bool> done, float seconds)
	{
		// The condition is checked before each frame and once more at the end, so the result
		// reflects the last frame run.
		for (int i = 0; i < seconds * 30 && !done(); i++) Engine.Frame();
		return done();
	}

	// Something made from the pool under Game/CONTAINER (a bullet or a particle, shown now or earlier).
	static GameObject Pooled(string container, string name) { return Find<Transform>(container).Cast<Transform>().FirstOrDefault(t => t.name == name + "(Clone)")?.gameObject; }
	static bool Made(string container, string name) { return Pooled(container, name) != null; }

	/// <summary>
	/// Only active enemies count, so idle ones waiting in the pool are never picked.
	/// </summary>
	static CharNpcController[] Enemies() { return Find<Transform>("npcList").GetComponentsInChildren<CharNpcController>().Where(n => n.gameObject.activeSelf).ToArray(); }

	static string Clip(CharHeroController hero) { return hero.aniObj.animation.Cast<AnimationState>().FirstOrDefault(s => s.enabled)?.name; }

	[Fact]
	public void TommyFiresHisFormsBulletAtTheNearestEnemyWhenThePlayerLetsGoOfFire()
	{
		// Entry i is the bullet expected when TOMMY_SELECT is i.
		string[] bullets = { "bullet_tommy_star", "bullet_tommy_knight", "bullet_tommy_dragon", "bullet_tommy_zombie", "bullet_tommy_robot", "bullet_tommy_hero2" };
		for (int form = 0; form < bullets.Length; form++) {
			Play((GameDataManager.TOMMY_SELECT, form));
			// Friends with an index below HERO_TS are turned off so that only Tommy can damage the
			// nearest enemy.
			for (int i = 0; i < GameDataManager.HERO_TS; i++) Friend(i).gameObject.SetActive(false);
			Host.Game.Press("heros", "pressButtonMove");
			Assert.True(Until(() => TS().checkFindNpcTommy(), 30f));
			Host.Game.Press("heros", "releaseButtonMove");
			// Nearest here means the smallest x among the active enemies.
			CharNpcController nearest = Enemies().OrderBy(n => n.Trans.position.x).First();
			float hp = nearest.HP;
			Host.Game.Press("heros", "pressButtonFire");
			// While fire is held, the attack animation pauses and no bullet is made yet. Release
			// fires it, and after 2 s it is back in the pool, the target has lost HP and Tommy is
			// idle again.
			Host.Game.Wait(0.7f);
			Assert.True(TS().AttackAniPauseFlag);
			Assert.False(Made("bulletList", bullets[form]));
			Host.Game.Press("heros", "releaseButtonFire");
			Host.Game.Wait(2f);
			Assert.False(Pooled("bulletList", bullets[form]).activeSelf, bullets[form]);
			Assert.True(nearest.HP < hp, bullets[form]);
			Assert.Equal(CharHeroController.STATE_IDLE, TS().getState());
			Assert.Equal("idle", Clip(TS()));
		}
		// The commander's bullet grows with the time fire is held (a tap, up to 1 s, more); his star shows meanwhile.
		Host.Game.Press("heros", "pressButtonFire");
		Host.Game.Press("heros", "releaseButtonFire");
		Host.Game.Wait(1f);
		Assert.True(Made("bulletList", "bullet_tommy_hero3"));
		Host.Game.Press("heros", "pressButtonFire");
		Host.Game.Wait(1.2f);
		Assert.NotNull(GameObject.Find("particle_hero_attack_start"));
		Host.Game.Press("heros", "releaseButtonFire");
		Host.Game.Wait(0.3f);
		Assert.True(Made("bulletList", "bullet_tommy_hero1"));
		Assert.Null(GameObject.Find("particle_hero_attack_start"));

		// A shot at something that is no enemy (a friend's place) flies on to its range.
		string[] shots = { "bullet_tommy_star", "bullet_tommy_knight", "bullet_tommy_robot" };
		// Each shot is aimed at posit_pilo, and 4 s later every one of them must be inactive
		// again.
		foreach (int id in new[] { GameDataManager.BULLET_TOMMY_STAR, GameDataManager.BULLET_TOMMY_KNIGHT, GameDataManager.BULLET_TOMMY_ROBOT })
			Find<BulletManager>("Game").createBulletHero(id, 0, 1, 10f, TS().Trans.position, GameObject.Find("posit_pilo"));
		Host.Game.Wait(4f);
		Assert.All(Find<Transform>("bulletList").Cast<Transform>().Where(t => shots.Contains(t.name.Replace("(Clone)", ""))), t => Assert.False(t.gameObject.activeSelf));
		Setup.NoErrors();
	}

	[Fact]
	public void ThePartyWalksRightWhileMoveIsHeldUnlessTommyStumbles()
	{
		Play();
		Transform heros = Find<Transform>("heros");
		Host.Game.Press("heros", "pressButtonMove");
		Host.Game.Wait(2f);
		Host.Game.Press("heros", "releaseButtonMove");
		// The party starts at x −4.5 and moves 2 s × Tommy's speed, checked to one decimal. Three
		// seconds later each friend stands on its own slot.
		Assert.Equal(-4.5f + 2f * TS().charinfo.MoveSpeed.x, heros.position.x, 1);
		Host.Game.Wait(3f);
		for (int i = 0; i < GameDataManager.HERO_TS; i++)
			Assert.Equal(Party().getHeroPosit(i).x, Friend(i).Trans.position.x, 1);

		// Stumbling, Tommy plays his fall (not his victory) while the party is pushed back.
		TS().setState(CharHeroController.STATE_FAILED);
		Assert.NotEqual("effect_" + GameDataManager.EFFECT_ID_ADVANCE_VICTORY, Setup.Effect());
		float x = heros.position.x;
		Host.Game.Press("heros", "pressButtonMove");
		Host.Game.Wait(0.5f);
		Assert.True(heros.position.x < x);
		Assert.Equal("die", Clip(TS()));
		Host.Game.Wait(1f);
		Assert.Equal(CharHeroController.STATE_IDLE, TS().getState());
		x = heros.position.x;
		Host.Game.Wait(0.5f);
		Assert.True(heros.position.x > x);

		// The party stops at its limit before the gate, which the friends then fight (Pilo's stun included).
		GateNpcController gate = Find<GateNpcController>("gate");
		Host.Game.Press("heros", "pressButtonMove");
		// The condition always returns false, so this runs the full 30 s and kills each enemy left
		// of x 5 every frame. Tommy ends one attack range left of rightPositHero, and the gate has
		// taken damage.
		Until(() => { foreach (CharNpcController n in Enemies().Where(n => n.transform.position.x < 5f)) n.setHurt(1, 1e6f, 1, 0); return false; }, 30f);
		Assert.Equal(GameObject.Find("rightPositHero").transform.position.x - TS().charinfo.AttackRange, TS().Trans.position.x, 1);
		Assert.True(gate.HP < GameDataManager.getGateInfo(1, 0).HP);
		Setup.NoErrors();
	}

	[Fact]
	public void EachFriendActsByItselfWithTheBulletsOfItsLevel()
	{
		// The run is repeated at levels 0 and 10, and each level expects its own set of bullet
		// names.
		foreach (int level in new[] { 0, 10 }) {
			Play(("ABU_LEVEL", level), ("KOKOMY_LEVEL", level), ("PUTTY_LEVEL", level), ("TOTO_LEVEL", level));
			string[] bullets = level == 0 ? new[] { "bullet_abu_01", "bullet_kokomy_01", "bullet_putty_01", "bullet_toto_01" }
				: new[] { "bullet_abu_02", "bullet_kokomy_03", "bullet_putty_02", "bullet_toto_02" };
			// Abu is hurt first so that a healing has a wounded teammate to act on.
			Friend(GameDataManager.HERO_ABU).setHurt(1, 20f);
			// El's buff on a teammate, Pipi's healing over the weakest, Pilo's umbrella opening on a hit.
			Func<bool>[] signs = { () => Party().getHerosListAll().Any(h => h.BuffFlag), () => GameObject.Find("particle_healing(Clone)") != null,
				() => GameObject.Find("pilo_umbrella_open") != null };
			bool[] seen = new bool[signs.Length];
			// Each sign latches with |=, because a buff or particle may already be gone before the
			// others show. The wait ends once every sign and bullet has been seen, or after 60 s.
			Until(() => { for (int i = 0; i < signs.Length; i++) seen[i] |= signs[i](); return seen.All(b => b) && bullets.All(b => Made("bulletList", b)); }, 60f);
			Assert.Equal(new[] { true, true, true }, seen);
			foreach (string b in bullets) Assert.True(Made("bulletList", b), b);
		}
		Setup.NoErrors();
	}

	[Fact]
	public void HeroesAreHurtFallAndWaitLeftAndAPotionHealsThemAll()
	{
		// The potion takes 2 of the 10 coins. The hurt first tints Tommy red, sets his bar to
		// HP/HpMax and spawns a number particle.
		Play((GameDataManager.COIN_SCORE, 10));
		CharTSController ts = TS();
		ts.setHurt(1, 30f);
		Assert.True(ts.HP < ts.HpMax);
		Assert.Equal(Color.red, ts.aniObj.GetComponent<SkinnedMeshRenderer>().material.color);
		Assert.Equal(ts.HP / ts.HpMax, Find<BattleBoardController>("battleboard").tommyHpBar.ClipRect.width, 3);
		Assert.True(Made("particleList", "particle_number_hero"));

		CharHeroController pilo = Friend(GameDataManager.HERO_PILO);
		// A fatal hit puts Pilo in DIE_START with falldown playing. 2.1 s later he is in DIE_END
		// at the ready position's x.
		pilo.setHurt(1, 1e6f);
		Assert.Equal(CharHeroController.STATE_DIE_START, pilo.getState());
		Assert.Equal("falldown", Clip(pilo));
		Host.Game.Wait(2.1f);
		Assert.Equal(CharHeroController.STATE_DIE_END, pilo.getState());
		Assert.Equal(GameObject.Find("heroReadyPosit").transform.position.x, pilo.Trans.position.x, 3);

		// One potion restores Tommy to full and shows the healing particle under his top.
		Host.Game.Press("infodeskright", "usePotion");
		Assert.Equal(8, GameDataManager.getCoinScore());
		Assert.Equal(ts.HpMax, ts.HP);
		Assert.NotNull(GameObject.Find("TS/tommy01(Clone)/top/particle_healing(Clone)"));

		ts.setHurt(1, 1e6f);
		Assert.Equal("die", Clip(ts));
		Assert.Equal(GameController.STATE_OVER, Find<GameController>("Game").getState());
		Setup.NoErrors();
	}

	[Fact]
	public void TheTreeStandsLeftSizedByItsLevelAndItsFallEndsTheGameUntilARetry()
	{
		// The tree stands 0.1 right of leftPositHero, and its HpMax is the level 20 Hp times tree
		// 003's AbilityHP.
		Play(("TREE_LEVEL", 20), (GameDataManager.COIN_SCORE, 100));
		CharTreeController tree = Find<CharTreeController>("tree");
		Assert.Equal(GameObject.Find("leftPositHero").transform.position.x + 0.1f, tree.Trans.position.x, 3);
		Assert.Equal("tree_big", tree.treeSprite.spriteName);
		Assert.Equal(GameDataManager.getLevelInfoList(20).Hp * GameDataManager.getFriendInfo(GameDataManager.ID_TREE_003).AbilityHP, tree.HpMax, 1);

		// An enemy that gets past the party to the tree hurts it.
		CharNpcController enemy = null;
		// The first active enemy is placed 0.2 right of the tree, and within 5 s the tree's HP and
		// its bar drop.
		Assert.True(Until(() => (enemy = Enemies().FirstOrDefault()) != null, 10f));
		enemy.Trans.position = new Vector3(tree.Trans.position.x + 0.2f, enemy.Trans.position.y, enemy.Trans.position.z);
		Assert.True(Until(() => tree.HP < tree.HpMax, 5f));
		Assert.Equal(tree.HP / tree.HpMax, Find<BattleBoardController>("battleboard").treeHpBar.ClipRect.width, 3);

		// The tree's fall ends the game like Tommy's does. A retry brings it back idle at full HP.
		tree.setHurt(1, 1e6f);
		Assert.Equal(GameController.STATE_OVER, Find<GameController>("Game").getState());
		Host.Game.Wait(3.3f);
		Host.Game.Press("popupRetry", "pressButtonRetry");
		Host.Game.Wait(1.1f);
		Assert.Equal(GameController.STATE_ON, Find<GameController>("Game").getState());
		Assert.Equal(StatePlayer.STATE_HERO_IDLE, tree.getState());
		Assert.Equal(tree.HpMax, tree.HP);
		Setup.NoErrors();
	}
}
