// scene_friend (the main menu's btn_friend): an upgrade card per friend (FriendButtonController, ids 0..6 and the
// tree 8) with its preview model (Stage*Controller), a shop card per Tommy form (TommyButtonController, ids 0..5),
// a figure on the field (StageFieldChController), the "upgrade max" popup and the way back to the menu.
using System;
using UnityEngine;

namespace Host
{
	public static class Friend
	{
		// Each friend card: its id, its preview's class, and the prop on its prob01, prob02, prob03 field (null: none).
		static readonly object[][] Friends = {
			new object[] { GameDataManager.HERO_ABU, typeof(StageAbuController), null, "abu_prob_02", "abu_prob_03" },
			new object[] { GameDataManager.HERO_EL, typeof(StageElController), null, "el_prob_02", "el_prob_03" },
			new object[] { GameDataManager.HERO_KOKOMY, typeof(StageKokomyController), "kokomy_prob_01", "kokomy_prob_02", "kokomy_prob_03" },
			new object[] { GameDataManager.HERO_PILO, typeof(StagePiloController), null, "pilo_prob_02", "pilo_prob_03" },
			new object[] { GameDataManager.HERO_PIPI1, typeof(StagePipiController), null, "pipi_cap_02", "pipi_cap_03" },
			new object[] { GameDataManager.HERO_PUTTY, typeof(StagePuttyController), null, "putty_cap_01", "putty_cap_03" },
			new object[] { GameDataManager.HERO_TOTO, typeof(StageTotoController), null, null, "toto_prob_01" },
			new object[] { GameDataManager.HERO_TREE, typeof(StageTreeController), null, null, null },
		};

		// The props that the friends load as "probs/" prefabs (the previews here, the friends in the game).
		public static readonly string[] Probs = ("abu_prob_01 abu_prob_02 abu_cap_02 abu_prob_03 abu_cap_03 el_prob_02 el_cap_02 "
			+ "el_prob_03 el_cap_03 kokomy_prob_01 kokomy_prob_02 kokomy_prob_03 kokomy_prob_04 kokomy_prob_05 kokomy_prob_06 "
			+ "pilo_prob_02 pilo_prob_03 pipi_cap_02 pipi_cap_03 putty_prob_01 putty_prob_02 putty_prob_03 toto_prob_01").Split(' ');

		// The clips that StageChController and StageFieldChController cycle, in their order.
		static readonly string[] Clips = { "idle", "walk", "attack", "jump" };

		// Blank art: the probs/ prefabs, the friends' materials (friendmaterial/) and textures (friendmap/).
		[Resources]
		static void Register()
		{
			foreach (string p in Probs) Engine.RegisterResource("probs/" + p, () => Engine.MakePrefab(() => Make.Obj(p)));
			foreach (string m in GameDataManager.FRIEND_MATERIAL) Engine.RegisterResource(StageChController.PATH_MATERIAL + m, () => Make.Material(m));
			foreach (string t in GameDataManager.FRIEND_TEXTURE) Engine.RegisterResource(StageChController.PATH + t, () => Make.Texture(t));
		}

		[Scene("scene_friend")]
		static void Build()
		{
			Common.Cameras();
			Make.Obj("Game");
			GameObject friends = Make.Obj("friends", null, 0, 0.8f);
			FriendButtonController[] friendCards = Make.Array(Friends.Length, i => {
				int id = (int)Friends[i][0];
				// Cards sit at x = -2.1 + 0.6·i, so eight cards span -2.1 to 2.1.
				FriendButtonController card = Make.Obj(GameDataManager.HERO_NAME[id].ToLower(), friends, -2.1f + 0.6f * i, 0).AddComponent<FriendButtonController>();
				GameObject model = Card(card, "friendLevelTxt");
				// The cast needs each preview class in Friends to derive from StageChController.
				StageChController ch = (StageChController)model.AddComponent((Type)Friends[i][1]);
				ch.aniObj = model;
				ch.HERO_ID = id;
				// The tree gets a sprite and no props, material or textures.
				ch.isTree = id == GameDataManager.HERO_TREE;
				if (ch.isTree) {
					model.AddComponent<tk2dSprite>();
					return card;
				}
				// Column p + 1 fills prob0p. A null leaves that field unset.
				for (int p = 1; p <= 3; p++) if (Friends[i][p + 1] != null) Make.Wire(ch, "prob0" + p, Prop((string)Friends[i][p + 1], model));
				// This loads the material that Register filed under this path; the renderer and
				// the controller share that one material.
				Material material = (Material)Resources.Load(StageChController.PATH_MATERIAL + GameDataManager.FRIEND_MATERIAL[id]);
				model.AddComponent<MeshRenderer>().material = material;
				Make.Wire(ch, "material", material);
				// Each friend has three textures, FRIEND_TEXTURE[id, 0..2].
				Make.Wire(ch, "texture", Make.Array(3, l => (Texture2D)Resources.Load(StageChController.PATH + GameDataManager.FRIEND_TEXTURE[id, l])));
				return card;
			});

			GameObject tommies = Make.Obj("tommies", null, 0, -0.6f);
			TommyButtonController[] tommyCards = Make.Array(GameDataManager.TOMMY_PREFEB_NAME.Length, i => {
				// The object name drops the first six characters of the prefab name; a shorter
				// name throws. Cards sit at x = -1.5 + 0.6·i.
				TommyButtonController card = Make.Obj(GameDataManager.TOMMY_PREFEB_NAME[i].Substring(6), tommies, -1.5f + 0.6f * i, 0).AddComponent<TommyButtonController>();
				Card(card, "tommyLevelTxt");
				// The case sprite starts with an empty sprite name.
				card.productCase = Make.Sprite("case", card.gameObject, "");
				return card;
			});

			GameObject field = Model("field", null);
			field.AddComponent<StageFieldChController>().aniObj = field;

			GameObject popup = Make.Obj("popupUpgradeMax", null, 0, 2f);
			popup.AddComponent<PopupUpgradeRockController>().popupBack = Make.Sprite("popup_back", popup, "popup_back").gameObject;
			Make.Text("message", popup, "upgrade max");

			ShowHideButtonController back = Make.Obj("go_back", null, -1.8f, 0.9f).AddComponent<ShowHideButtonController>();
			back.sceneName = "scene_main";
			back.addHidePosit = new Vector3(0, 1f, 0);

			// The scene's list: its Start hands each card its id.
			FriendListController list = Make.Obj("cards").AddComponent<FriendListController>();
			list.friendList = friendCards;
			list.tommyList = tommyCards;
		}

		// A card's level, name and price texts, its AP/DP/HP bars and its model, wired by field name.
		static GameObject Card(Component card, string levelField)
		{
			GameObject go = card.gameObject;
			Make.Wire(card, levelField, Make.Text("level", go, "", 0, 0.3f));
			Make.Wire(card, "nameTxt", Make.Text("name", go, "", 0, 0.2f));
			Make.Wire(card, "priceTxt", Make.Text("price", go, "", 0, -0.4f));
			string[] bars = { "ap", "dp", "hp" };
			for (int i = 0; i < bars.Length; i++) {
				// The AP, DP and HP bars sit at y -0.1, -0.18 and -0.26, and are wired to apBar,
				// dpBar and hpBar.
				tk2dSlicedSprite bar = Make.Obj(bars[i], go, 0, -0.1f - 0.08f * i).AddComponent<tk2dSlicedSprite>();
				bar.dimensions = new Vector2(100, 10);
				Make.Wire(card, bars[i] + "Bar", bar);
			}
			GameObject model = Model("model", go);
			Make.Wire(card, "aniObj", model);
			return model;
		}

		static GameObject Model(string name, GameObject parent)
		{
			GameObject model = Make.Obj(name, parent);
			// Each clip is 1 s long with no events.
			Make.Animation(model, Make.Array(Clips.Length, i => Make.Clip(Clips[i], 1f)));
			return model;
		}

		// A prop: a copy of its probs/ prefab, or a part of the model.
		static GameObject Prop(string name, GameObject model)
		{
			UnityEngine.Object prefab = Resources.Load("probs/" + name);
			// A name with no registered prefab gets an empty object instead.
			GameObject prop = prefab != null ? (GameObject)UnityEngine.Object.Instantiate(prefab) : new GameObject();
			prop.name = name;
			// The rename comes before the reparenting and undoes the "(Clone)" suffix that
			// Instantiate adds, so the prop is found by its name.
			prop.transform.parent = model.transform;
			return prop;
		}
	}
}
