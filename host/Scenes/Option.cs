// scene_option: the board with the volume bars (bgsound, efsound), the language flags with their focus marker and the
// labels of each language (MsgControl); the back button; the reset confirm and message popups over one blocker.
using UnityEngine;

namespace Host
{
	public static class Option
	{
		static readonly string[] Languages = { "korea", "english", "china" };

		[Scene("scene_option")]
		static void Build()
		{
			Camera uiCamera = Common.Cameras();
			Make.Obj("UI_OPTION").AddComponent<OptionController>();
			GameObject board = Make.Obj("board");
			board.AddComponent<BoardController>();
			GameObject bgsound = Make.Obj("bgsound", board, 0, 0.8f), efsound = Make.Obj("efsound", board, 0, 0.4f);
			bgsound.AddComponent<BgSoundController>().barList = Bars(bgsound);
			efsound.AddComponent<EffectSoundController>().barList = Bars(efsound);
			GameObject language = Make.Obj("language", board, 0, 0);
			language.AddComponent<LanguageController>();
			// Flags sit at x -0.5, 0 and 0.5, using sprites such as "flag_korea".
			for (int i = 0; i < Languages.Length; i++) Make.Sprite(Languages[i], language, "flag_" + Languages[i], -0.5f + 0.5f * i);
			Make.Sprite("language_focus", language, "language_focus");

			// One backdrop serves both popups.
			GameObject back = Make.Sprite("popup_back", null, "popup_back").gameObject;
			GameObject reset = Make.Obj("popupReset", null, 0, 2);
			reset.AddComponent<PopupResetController>().bg_popup = back;
			GameObject message = Make.Obj("popupMessage", null, 0, 2);
			message.AddComponent<PopupMessageController>().popupBack = back;

			GameObject goBack = Make.Obj("go_back", null, -2f, 1.3f);
			ShowHideButtonController b = goBack.AddComponent<ShowHideButtonController>();
			b.sceneName = "scene_main";
			b.uiCamera = uiCamera;
			// This button hides leftward by one unit.
			b.addHidePosit = new Vector3(-1f, 0, 0);
			b.buttonSprite = Make.Sprite("ButtonSprite", goBack, "go_back");

			// Each label's object, height and words, once for each language: MsgControl shows the saved language's.
			object[][] labels = { new object[] { board, 1.2f, "option" }, new object[] { bgsound, 0f, "music" }, new object[] { efsound, 0f, "effects" },
				new object[] { language, 0f, "language" }, new object[] { reset, 0f, "reset all saved data?" }, new object[] { message, 0f, "saved data reset" } };
			MsgController msg = Make.Obj("MsgControl").AddComponent<MsgController>();
			// The field is msgListKorea etc., with the first letter upper-cased. Every label
			// object gets one text per language at the same spot, at x -1.2 and at the label's
			// height.
			foreach (string l in Languages)
				Make.Wire(msg, "msgList" + char.ToUpper(l[0]) + l.Substring(1), Make.Array(labels.Length, i =>
					Make.Text("text_" + l, (GameObject)labels[i][0], "[" + l + "] " + labels[i][2], -1.2f, (float)labels[i][1]).gameObject));
		}

		/// <summary>
		/// Five bars sit at x 0, 0.2 .. 0.8, all starting at "sound_bar_off".
		/// </summary>
		static tk2dSprite[] Bars(GameObject owner) { return Make.Array(5, i => Make.Sprite("bar" + (i + 1), owner, "sound_bar_off", 0.2f * i)); }
	}
}
