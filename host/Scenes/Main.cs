// scene_main: the menu buttons (PlayButtonController, ShowHideButtonController), the board, the background figures
// of the friends, the tree and Tommy, and the debug buttons (DevController).
using System;
using UnityEngine;

namespace Host
{
	public static class Main
	{
		// Each menu button: object name, its scene, and whether it carries the chapter's play icon.
		static readonly object[][] Buttons = {
			new object[] { "btn_play", "scene_stage", true },
			new object[] { "btn_friend", "scene_friend", true },
			new object[] { "btn_option", "scene_option", false },
			new object[] { "btn_shop", "scene_buy", false },
			new object[] { "btn_quit", "", false },
		};

		// Each friend's figure and the prop objects its class shows by level.
		static readonly Type[] Figures = {
			typeof(BgAbuController), typeof(BgElController), typeof(BgKokomyController), typeof(BgPiloController),
			typeof(BgPipiController), typeof(BgPuttyController), typeof(BgTotoController)
		};

		[Scene("scene_main")]
		static void Build()
		{
			// The camera that Common.Cameras returns is given to each menu button as its uiCamera.
			Camera uiCamera = Common.Cameras();
			Make.Obj("board", null, 0, 0.6f).AddComponent<BoardController>();
			GameObject ui = Make.Obj("UI_MAIN");
			MainController main = ui.AddComponent<MainController>();
			// There is one object for each row of Buttons, in that order, spaced 0.75 apart from x
			// -1.5, so btn_play sits at -1.5 and btn_quit at 1.5.
			main.objList = Make.Array(Buttons.Length, i => {
				GameObject b = Make.Obj((string)Buttons[i][0], ui, -1.5f + 0.75f * i, -0.9f);
				// ShowHideButtonController derives from PlayButtonController, so either one fits
				// p, and the row's flag picks which of the two is added.
				PlayButtonController p = (bool)Buttons[i][2] ? b.AddComponent<PlayButtonController>() : b.AddComponent<ShowHideButtonController>();
				p.sceneName = (string)Buttons[i][1];
				p.uiCamera = uiCamera;
				p.addHidePosit = new Vector3(0, -1f, 0);
				p.buttonSprite = Make.Sprite("ButtonSprite", b, (string)Buttons[i][0]);
				return b;
			});

			GameObject figures = Make.Obj("figures");
			for (int i = 0; i < Figures.Length; i++) {
				// Index i reads HERO_NAME, FRIEND_TEXTURE and FRIEND_MATERIAL, so Figures must
				// list its classes in the hero order of those tables. The seven figures sit 0.5
				// apart, from x -2 to 1.
				GameObject f = Make.Obj(GameDataManager.HERO_NAME[i].ToLower(), figures, -2f + 0.5f * i, 0);
				Component c = f.AddComponent(Figures[i]);
				// Only the prob fields that the figure's class declares are wired, each to a child
				// object of the same name.
				foreach (string prob in new[] { "prob01", "prob02", "prob03" })
					if (Make.HasField(c, prob)) Make.Wire(c, prob, Make.Obj(prob, f));
				Make.Wire(c, "texture", Make.Array(3, l => Make.Texture(GameDataManager.FRIEND_TEXTURE[i, l])));
				// One material serves both the renderer and the controller's material field.
				Material m = Make.Material(GameDataManager.FRIEND_MATERIAL[i]);
				f.AddComponent<MeshRenderer>().material = m;
				Make.Wire(c, "material", m);
			}
			GameObject tree = Make.Obj("tree", figures, 1.6f, 0);
			tree.AddComponent<tk2dSprite>();
			tree.AddComponent<BgTreeController>();
			GameObject tommy = Make.Obj("tommy", figures, 2.2f, 0);
			// Each of Tommy's six children is named by its TOMMY_PREFEB_NAME entry without the
			// first six characters.
			tommy.AddComponent<BgTommyController>().tommyList = Make.Array(6, i => Make.Obj(GameDataManager.TOMMY_PREFEB_NAME[i].Substring(6), tommy));

			string[] devButtons = { "dev_tommy_level", "dev_clear_stage", "dev_coin" };
			for (int i = 0; i < devButtons.Length; i++) {
				DevController dev = Make.Obj(devButtons[i], null, 2f, 0.9f - 0.2f * i).AddComponent<DevController>();
				// mode is the button's index (0 dev_tommy_level, 1 dev_clear_stage, 2 dev_coin),
				// and the buttons stack down from y 0.9 in steps of 0.2.
				dev.mode = i;
				dev.infotext = Make.Text("infotext", dev.gameObject, "");
			}
		}
	}
}
