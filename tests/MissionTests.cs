/*
 * Plays the spelling mission of stage 1 and the hero cards it deals. Cards exposes the dealt
 * letter cards and the index of the right one. TapLetter and SpellWord click the screen at a
 * card's world position. Friend maps a hero card back to its hero through CHARACTER_ICON_NAME.
 */
using System.Linq;
using System;
using UnityEngine;
using Xunit;

// The spelling mission of stage 1 ("red", then "one") and the hero cards that a spelled word brings.
public class MissionTests
{
	static CAListController Cards() { return Setup.Find<CAListController>("alphabetList"); }
	/// <summary>
	/// Lit letters give their sprite name and unlit ones end in _off. Slots with a hidden renderer
	/// become empty strings, and Trim removes them only at the ends.
	/// </summary>
	static string Letters() { return string.Join(" ", Array.ConvertAll(Setup.Find<MissionBoardController>("missionboard").alphabetList, s => s.renderer.enabled ? s.spriteName : "")).Trim(); }
	/// <summary>
	/// Returns null when the voice source is silent, so a wrong tap can be shown to play no voice.
	/// </summary>
	static string Voice() { AudioSource v = Setup.Find<GameSoundManager>("sound").voiceSource; return v.isPlaying ? v.clip.name : null; }

	static void Play()
	{
		Setup.Boot("scene_game", (GameDataManager.TUTORIAL, GameDataManager.TUTORIAL_OFF));
		Host.Game.Wait(4f);
	}

	// A tap at a card's place on the screen (UI_Camera: 2 units over 800 pixels).
	static void Tap(Component card) { Host.Game.Click(640 + 400 * card.transform.position.x, 400 + 400 * card.transform.position.y); }

	// Taps the dealt card this far from the right one; the cards flip away and the next five come.
	static void TapLetter(int offset)
	{
		CAListController cards = Cards();
		// The modulo wraps the offset around the dealt cards. Offset 0 is the right card and 1 is
		// its neighbour; from the last card, 1 wraps to the first.
		Tap(cards.caList[(cards.SolutionNumber + offset) % Host.GameScene.CardCount]);
		Host.Game.Wait(1.3f);
	}

	[Fact]
	public void TheWordIsSpelledByTapsAndAWrongTapLeavesItsLetterUnlit()
	{
		Play();
		Assert.Equal("red", Setup.Find<tk2dSprite>("missionboard/wordSprite").spriteName);
		Assert.Equal("R_off E_off D_off", Letters());
		Assert.Equal("R", Cards().caList[Cards().SolutionNumber].alphabetSprite.spriteName);
		// After a wrong tap all letters stay off, no voice plays, and the next deal still asks for
		// R.
		TapLetter(1);
		Assert.Equal("R_off E_off D_off", Letters());
		Assert.Null(Voice());
		Assert.Equal("R", Cards().caList[Cards().SolutionNumber].alphabetSprite.spriteName);
		// Tapped directly instead of through TapLetter, so the voice is checked before the 1.3 s
		// wait.
		Tap(Cards().caList[Cards().SolutionNumber]);
		Assert.Equal("voice_R", Voice());
		Host.Game.Wait(1.3f);
		Assert.Equal("R E_off D_off", Letters());
		Assert.Equal("E", Cards().caList[Cards().SolutionNumber].alphabetSprite.spriteName);
		TapLetter(0);
		TapLetter(0);
		Assert.Equal("R E D", Letters());
		Assert.Equal("voice_red", Voice());
		Assert.Equal(1, Setup.Find<MissionBoardController>("missionboard").WordClearNum);
		// Right after the word is spelled, the hero card list is at y −0.75. The auto-pick test
		// finds it at −2 after a card has been taken.
		Assert.Equal(-0.75f, GameObject.Find("characterList").transform.position.y, 3);
		Setup.NoErrors();

		// each chapter has its own words for the stage
		Setup.Boot("scene_game", (GameDataManager.TUTORIAL, GameDataManager.TUTORIAL_OFF), (GameDataManager.CHAPTER, 2));
		Host.Game.Wait(4f);
		Assert.Equal("gold", Setup.Find<tk2dSprite>("missionboard/wordSprite").spriteName);
	}

	[Fact]
	public void WithoutATapTheRightCardAndThenAHeroCardArePickedAfterThreeSeconds()
	{
		Play();
		// At 2.8 s nothing has been picked. By 3.7 s the right card has been taken on its own.
		Host.Game.Wait(2.8f);
		Assert.Equal("R_off E_off D_off", Letters());
		Host.Game.Wait(0.9f);
		Assert.Equal("R E_off D_off", Letters());
		// 8 s more completes the other two letters. Then 4 s more takes a hero card and deals the
		// next word, one.
		Host.Game.Wait(8f);
		Assert.Equal("R E D", Letters());
		Host.Game.Wait(4f);
		Assert.Equal("O_off N_off E_off", Letters());
		Assert.Equal(-2f, GameObject.Find("characterList").transform.position.y, 3);
		Setup.NoErrors();
	}

	// Spells the next word with right taps once its cards are dealt; the hero cards slide in.
	static CHController[] SpellWord()
	{
		// Waits 0.7 s so the next word's cards are dealt before the first tap.
		Host.Game.Wait(0.7f);
		for (int i = 0; i < 3; i++) TapLetter(0);
		Host.Game.Wait(0.3f);
		return Setup.Find<CHListController>("characterList").chList;
	}

	static CharHeroController Friend(CHController card)
	{
		// The index of the card's hero sprite in CHARACTER_ICON_NAME is that hero's place in
		// getHerosList.
		int id = Array.IndexOf(GameDataManager.CHARACTER_ICON_NAME, card.heroSprite.spriteName);
		return Setup.Find<HeroController>("heros").getHerosList()[id];
	}

	[Fact]
	public void AHeroCardGrowsItsFriendRevivesAFallenOneOrPaysCoins()
	{
		Play();
		CHController card = SpellWord()[0];
		CharHeroController friend = Friend(card);
		// The multiply sprite's character at index 9 is a digit from 1 to 4 and maps to growth 1,
		// 2, 3 or 6. For example, '3' gives index 2 and growth 3.
		int grow = new[] { 1, 2, 3, 6 }[card.multiply.spriteName[9] - '1'];
		Tap(card);
		// Growth is capped at 5, so a 6 shows as 5.
		Assert.Equal(Math.Min(grow, 5), friend.IndexGrowUp);
		Assert.Equal(CharHeroController.STATE_JUMP, friend.getState());
		Assert.True(friend.transform.Find("model/top/particle_upgrade_01(Clone)").gameObject.activeSelf);
		Host.Game.Wait(0.6f);
		Assert.Equal("O_off N_off E_off", Letters());

		// The heroes before index HERO_TS are all killed, so the next hero card must revive one of
		// them.
		CharHeroController[] friends = Setup.Find<HeroController>("heros").getHerosList().Take(GameDataManager.HERO_TS).ToArray();
		foreach (CharHeroController f in friends) f.setHurt(1, 1e6f);
		card = SpellWord()[1];
		friend = Friend(card);
		Assert.Equal(CharHeroController.STATE_DIE_END, friend.getState());
		Tap(card);
		Assert.Equal(CharHeroController.STATE_READY_MOVE, friend.getState());
		Assert.Equal(friend.HpMax, friend.HP);
		// Only the revived friend stands; every other one stays in STATE_DIE_END.
		Assert.Single(Array.FindAll(friends, f => f.getState() != CharHeroController.STATE_DIE_END));
		Host.Game.Wait(0.6f);

		// With every friend at the growth cap, the third card shows a coin amount instead of a
		// multiplier and pays it out when tapped.
		foreach (CharHeroController f in friends) f.IndexGrowUp = 5;
		card = SpellWord()[2];
		Assert.True(card.coinTxt.renderer.enabled);
		Assert.False(card.multiply.renderer.enabled);
		tk2dTextMesh coins = Setup.Find<tk2dTextMesh>("infodeskright/coin");
		string expected = "" + (int.Parse(coins.text) + int.Parse(card.coinTxt.text));
		Tap(card);
		Assert.Equal(expected, coins.text);
		Setup.NoErrors();
	}
}
