/*
 * Checks ParticleManager's pooled particles. Copies sit under particleList, named with the
 * particle's name plus an opening parenthesis. They are placed at a target, turn inactive when
 * done and are reused on the next request. Other cases cover Tommy's damage and healing numbers,
 * the stun stars that follow their target, and the let's-go sign that blinks while Tommy stands
 * still.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ParticleTests
{
	static ParticleManager Particles() { return Setup.Find<ParticleManager>("Game"); }

	// A stage in play (the first-play tutorial off).
	static void Play()
	{
		Setup.Boot("scene_game", (GameDataManager.TUTORIAL, GameDataManager.TUTORIAL_OFF));
		Host.Game.Wait(4f);
	}

	// The copies of a particle under "particleList", shown and pooled.
	static GameObject[] Copies(int id)
	{
		// Inactive copies are included, so a pooled copy can be matched with the one handed out
		// later.
		return Setup.Find<Transform>("particleList").Cast<Transform>()
			.Where(t => t.name.StartsWith(GameDataManager.PARTICLE_NAME[id] + "(")).Select(t => t.gameObject).ToArray();
	}

	[Fact]
	public void AParticleShowsAtItsTargetGoesBackToItsPoolAndIsReused()
	{
		Play();
		GameObject ts = GameObject.Find("TS");
		Particles().createParticle(GameDataManager.PARTICLE_TOMMY_STAR, ts);
		Particles().createParticle(GameDataManager.PARTICLE_TOMMY_STAR, ts);
		Host.Game.Wait(0.5f);
		GameObject[] two = Copies(GameDataManager.PARTICLE_TOMMY_STAR);
		Assert.Equal(2, two.Count(p => p.activeSelf));
		// The copy takes the target's x and y but sits at z −1.9.
		Assert.Equal(new Vector3(ts.transform.position.x, ts.transform.position.y, -1.9f), two[0].transform.position);
		Host.Game.Wait(0.5f);
		Assert.DoesNotContain(two, p => p.activeSelf);

		GameObject tree = GameObject.Find("tree");
		Particles().createParticle(GameDataManager.PARTICLE_TOMMY_STAR, tree);
		GameObject[] again = Copies(GameDataManager.PARTICLE_TOMMY_STAR);
		// The same two objects come back in the same order, so no third copy was made. One of them
		// is now at the tree.
		Assert.Equal(two, again);
		Assert.Equal(tree.transform.position.x, again.Single(p => p.activeSelf).transform.position.x);
		Host.Game.Wait(1f);
		Assert.DoesNotContain(again, p => p.activeSelf);
		Setup.NoErrors();
	}

	[Fact]
	public void TommysDamageShowsRedAndHisHealingBlueRisingAndFading()
	{
		Play();
		CharTSController ts = Setup.Find<CharTSController>("TS");
		float hp = ts.HP;
		ts.setHurt(1, 20f);
		Host.Game.Wait(0.2f);
		tk2dTextMesh number = Copies(GameDataManager.PARTICLE_NUMBER_HERO)[0].transform.Find("number").GetComponent<tk2dTextMesh>();
		// The text is HP after minus HP before, cast to int, so damage shows with a minus sign.
		Assert.Equal("" + (int)(ts.HP - hp), number.text);
		Assert.True(number.color.r > number.color.b);
		// An alpha between 0.01 and 0.99 shows the number is partly faded at 0.2 s.
		Assert.InRange(number.color.a, 0.01f, 0.99f);
		Assert.True(number.transform.position.y > ts.TopObj.transform.position.y);
		Host.Game.Wait(0.5f);
		// 0.7 s after the hit, the number is back in the pool.
		Assert.False(number.gameObject.activeInHierarchy);

		ts.setHealing(5f);
		Host.Game.Wait(0.1f);
		// Healing reuses the same pooled text object.
		Assert.Equal("5", number.text);
		Assert.True(number.color.b > number.color.r);
		Setup.NoErrors();
	}

	// ParticleChickenHurt runs in STATE_START, which ParticleCommon never gave it (notes S1): it now starts there when
	// made and when taken from the pool, plays its sound, follows its target and goes back.
	[Fact]
	public void TheStunStarsPlayTheirSoundFollowTheTargetAndGoBackEachTime()
	{
		Play();
		GameObject target = GameObject.Find("letsgoPosit");
		for (int round = 0; round < 2; round++) {
			// The first round makes the stars and the second takes them from the pool. Both times
			// they must play effect_62 and follow the target 1 unit to the right.
			Particles().createParticle(GameDataManager.PARTICLE_CHICKEN_HURT, target, CharInfo.TYPE_BIG_CHECK);
			Host.Game.Wait(0.1f);
			Assert.Equal("effect_62", Setup.Effect());
			target.transform.position += new Vector3(1f, 0, 0);
			Host.Game.Wait(1f);
			GameObject stars = Copies(GameDataManager.PARTICLE_CHICKEN_HURT).Single();
			Assert.Equal(target.transform.position, stars.transform.position);
			Host.Game.Wait(1f);
			Assert.False(stars.activeSelf);
			// The clip is cleared so the next round's check cannot pass on the old clip.
			Setup.Find<GameSoundManager>("sound").effectSource.clip = null;
		}
		Setup.NoErrors();
	}

	[Fact]
	public void LetsGoBlinksThreeTimesWhenTommyStandsStillThenEnds()
	{
		Play();
		Host.Game.Wait(9.5f);
		// After 9.5 s standing still, no sign has been made yet.
		Assert.Empty(Copies(GameDataManager.PARTICLE_LETSGO));
		AudioSource effect = Setup.Find<GameSoundManager>("sound").effectSource;
		int blinks = 0;
		// The clip is cleared before each of the 90 frames, so each play of effect_6 is counted
		// once. Three plays mean three blinks.
		for (int frame = 0; frame < 90; frame++) {
			effect.clip = null;
			Engine.Frame();
			if (effect.clip != null && effect.clip.name == "effect_6") blinks++;
		}
		GameObject sign = Copies(GameDataManager.PARTICLE_LETSGO).Single();
		Assert.Equal(GameObject.Find("letsgoPosit").transform.position.x, sign.transform.position.x);
		Assert.Equal(3, blinks);
		Assert.False(sign.activeSelf);
		Setup.NoErrors();
	}
}
