// scene_game: "Game" (GameController and the managers), the popups, the party on "heros" (TS, the friends and their
// places), the tree, the enemy gate and the lines it sends enemies on, the HUD (battle board, coins, level, pause,
// warning) and the spelling mission. The world is seen by "Main Camera" (8 units high), the HUD and the cards by
// "UI_Camera" (2 units high), whose clicks reach the colliders.
using System;
using UnityEngine;

namespace Host
{
	public static class GameScene
	{
		// The game's code lands what falls (drops, eggs, lobs) at y 0: the ground, seen near the bottom of the world.
		public const float WorldSize = 4f, UiSize = 1f, Ground = 2.5f;

		// The popups by PopupListController's ids, and their classes.
		static readonly Type[] Popups = {
			typeof(PopupLoadingController), typeof(PopupStartController), typeof(PopupPauseController), typeof(PopupClearController),
			typeof(PopupOverController), typeof(PopupRetryController), typeof(PopupResultController), typeof(PopupTutorialController)
		};

		// The friends by hero id, and their places in the party (from TS).
		static readonly Type[] Friends = {
			typeof(CharAbuController), typeof(CharElController), typeof(CharKokomyController), typeof(CharPiloController),
			typeof(CharPipi1Controller), typeof(CharPuttyController), typeof(CharTotoController)
		};
		static readonly float[,] Places = { { -0.5f, 0.3f }, { -1f, -0.3f }, { -0.2f, 0.5f }, { 0.5f, -0.3f }, { -0.9f, -0.5f }, { -0.7f, 0.1f }, { 0.3f, 0.4f } };

		public const int LineCount = 15, CardCount = 5, HeroCardCount = 3, LetterCount = 7, TutorialSteps = 8;

		[Scene("scene_game")]
		static void Build()
		{
			Make.Camera("Main Camera", "MainCamera", WorldSize).transform.position = new Vector3(0, Ground, -10);
			Camera ui = Make.Camera("UI_Camera", "Untagged", UiSize);

			GameObject game = Make.Obj("Game");
			game.AddComponent<GameController>();
			GameObject lines = Make.Obj("npcLines", null, 5f, 0);
			game.AddComponent<EnemyManager>().linesObj = Make.Array(LineCount, i => Make.Obj("line" + i, lines, 0, 0.1f * i, 0.01f * i));
			game.AddComponent<BulletManager>();
			game.AddComponent<ParticleManager>();
			game.AddComponent<ItemManager>();

			BuildPopups();
			Make.Obj("leftPositHero", null, -5f, 0);
			Make.Obj("rightPositHero", null, 0f, 0);
			Make.Obj("heroReadyPosit", null, -7.5f, 0);
			Make.Obj("letsgoPosit", null, 0f, 3f);
			BuildParty();
			GameObject attackStart = Make.Obj("particle_hero_attack_start", GameObject.Find("TS"));
			Make.Sprite("attack_star", attackStart, "attack_star");
			attackStart.AddComponent<HeroAttackStart>();
			BuildGate();
			BuildHud(ui);
			BuildMission();
		}

		static void BuildPopups()
		{
			GameObject popup = Make.Obj("popup", null, 0, 2f);
			popup.AddComponent<PopupListController>();
			for (int i = 0; i < Popups.Length; i++) {
				GameObject p = Make.Obj(PopupListController.POPUP_NAME[i], popup);
				Make.Sprite("panel", p, PopupListController.POPUP_NAME[i]);
				if (i != PopupListController.POPUP_TUTORIAL) { Make.Wired(p, Popups[i]); continue; }
				Component c = p.AddComponent(Popups[i]);
				GameObject[] steps = Make.Array(TutorialSteps, s => Make.Sprite("step" + (s + 1), p, "tutorial_step" + (s + 1)).gameObject);
				foreach (GameObject s in steps) s.AddComponent<TutorialStepContoller>();
				Make.Wire(c, "stepList", steps);
				GameObject back = Make.Obj("tutorial_back", p, 0, 0, -1f);
				Make.Collider(back, 3.2f, 2f, "tutorialback");
				back.AddComponent<PopupTouchController>();
			}
			Make.Sprite("popup_back", popup, "popup_back");
		}

		// "heros" carries TS and the friends' places; the friends walk to them; the tree stands at the left.
		static void BuildParty()
		{
			GameObject heros = Make.Obj("heros", null, -4.5f, 0);
			HeroController party = heros.AddComponent<HeroController>();
			party.heroList = new CharHeroController[HeroController.HERO_NUM];
			party.heroPositList = new GameObject[HeroController.HERO_NUM];
			for (int i = 0; i < Friends.Length; i++) {
				GameObject place = Make.Obj("posit_" + GameDataManager.HERO_NAME[i].ToLower(), heros, Places[i, 0], Places[i, 1]);
				GameObject f = Make.Obj(GameDataManager.HERO_NAME[i].ToLower(), null, place.transform.position.x, place.transform.position.y);
				CharHeroController hero = (CharHeroController)Make.Wired(f, Friends[i]);
				hero.aniObj = Heroes.FriendModel(f, Friends[i] == typeof(CharPuttyController));
				Hero(hero);
				party.heroList[i] = hero;
				party.heroPositList[i] = place;
			}
			GameObject pilo = party.heroList[GameDataManager.HERO_PILO].aniObj;
			Make.Obj("pilo_umbrella_close", pilo);
			Make.Obj("pilo_umbrella_open", pilo);

			GameObject ts = Make.Obj("TS", heros);
			party.heroList[GameDataManager.HERO_TS] = Hero(ts.AddComponent<CharTSController>());
			party.heroPositList[GameDataManager.HERO_TS] = ts;

			GameObject tree = Make.Obj("tree", null, -5f, 0.4f);
			CharTreeController treeHero = tree.AddComponent<CharTreeController>();
			treeHero.treeSprite = Make.Sprite("treeSprite", tree, "");
			Make.Obj("top", treeHero.treeSprite.gameObject, 0, 0.6f);
			party.heroList[GameDataManager.HERO_TREE] = Hero(treeHero);
			party.heroPositList[GameDataManager.HERO_TREE] = tree;
		}

		// What every hero carries: its "leftposit" and the places it is hurt at and attacks from.
		static CharHeroController Hero(CharHeroController hero)
		{
			Make.Obj("leftposit", hero.gameObject, -0.2f, 0);
			hero.hurtPositObj = Make.Obj("hurtPosit", hero.gameObject, 0, 0.3f);
			hero.attackPositObj = Make.Obj("attackPosit", hero.gameObject, 0.2f, 0.2f);
			return hero;
		}

		// The enemies' trash-can gate on the right: its parts (left, body, top, back, right; three of them animated).
		static void BuildGate()
		{
			GameObject gate = Make.Obj("gate", null, 5f, 0);
			Make.Obj("npc_front", gate, -0.3f, 0);
			GateNpcController c = (GateNpcController)Make.Wired(gate, typeof(GateNpcController), "particle_coin", "gateList*5");
			c.topObj = Make.Obj("top", gate, 0, 0.8f);
			string[] clips = { "gateleft@idle", "gate@idle", null, null, "gateright@idle" };
			for (int i = 0; i < clips.Length; i++)
				if (clips[i] != null) Make.Animation(c.gateList[i].gameObject, Make.Clip(clips[i], 1f));
		}

		static void BuildHud(Camera ui)
		{
			GameObject board = Make.Obj("battleboard", null, 0, 0.9f);
			Make.Wired(board, typeof(BattleBoardController));
			GameObject desk = Make.Obj("infodeskright", null, 1.2f, 0.9f);
			desk.AddComponent<ScoreController>().potionList = new[] { Make.Text("coin", desk, "0") };
			GameObject level = Make.Obj("level", null, -1.4f, 0.9f);
			Make.Text("leveltxt", level, "");
			Make.Obj("exp", level, 0.2f, 0).AddComponent<tk2dClippedSprite>();
			level.AddComponent<LevelController>().uiCamera = ui;
			GameObject pause = Make.Obj("pause", null, 1.5f, 0.9f);
			Make.Sprite("pause_button", pause, "pause");
			pause.AddComponent<PauseController>().uiCamera = ui;
			tk2dSprite warning = Make.Sprite("warning", null, "warning", 0, -2.5f);
			warning.renderer.enabled = false;
			warning.gameObject.AddComponent<WarningController>();
			GameObject info = Make.Obj("infoboard", null, 0, 0.9f);
			InfoBoardController infoBoard = info.AddComponent<InfoBoardController>();
			infoBoard.uiCamera = ui;
			infoBoard.infoPositLeft = Make.Obj("infoPositLeft", info, -1f, 0);
			infoBoard.infoPositRight = Make.Obj("infoPositRight", info, 1f, 0);
			Make.Obj("map").AddComponent<MapController>();
			GameObject skin = Make.Obj("skin", null, -1.4f, 0.7f);
			foreach (string s in new[] { "T:Tommy_Skin", "T:Sunny_Skin" }) Make.Sprite("face", Make.Obj(s, skin), s.Substring(2));
			skin.AddComponent<chSelect>();
		}

		// The mission board (the word's picture and letters), the alphabet cards and the hero cards that replace them.
		static void BuildMission()
		{
			GameObject cards = Make.Obj("alphabetList", null, 0, -0.75f);
			CAListController caList = (CAListController)Make.Wired(cards, typeof(CAListController), "alphabetSprite", "focus");
			caList.caList = Make.Array(CardCount, i => {
				GameObject card = Make.Obj("card" + (i + 1), cards, -0.8f + 0.4f * i, 0);
				Make.Collider(card, 0.3f, 0.4f, "alphabet_card");
				return (CAController)Make.Wired(card, typeof(CAController));
			});
			GameObject heroCards = Make.Obj("characterList", null, 0, -2f);
			heroCards.AddComponent<CHListController>().chList = Make.Array(HeroCardCount, i => {
				GameObject card = Make.Obj("herocard" + (i + 1), heroCards, -0.5f + 0.5f * i, 0);
				Make.Collider(card, 0.4f, 0.4f, "hero_card");
				CHController c = (CHController)Make.Wired(card, typeof(CHController), "heroSprite", "starList*5", "multiply", "coinObj", "coinTxt");
				c.coinObj.AddComponent<MeshRenderer>();
				return c;
			});
			GameObject board = Make.Obj("missionboard", null, 0, 0.6f);
			MissionBoardController mission = (MissionBoardController)Make.Wired(board, typeof(MissionBoardController),
				"particle_mission_index", "particle_mission", "alphabetList*" + LetterCount, "wordSprite");
			mission.categoryData = Make.Array(6, i => new tk2dSpriteCollectionData { name = "category" + (i + 1) });
			mission.wordSprite.transform.localPosition = new Vector3(-0.8f, 0, 0);
			for (int i = 0; i < LetterCount; i++) mission.alphabetList[i].transform.localPosition = new Vector3(-0.5f + 0.2f * i, 0, 0);
		}
	}
}
