// scene_buy: the coin shop. UI_BUY (BuyController, PurcaseAndroidManager) with the saved coins, the coin packs
// coin01..03 (BuyCoinController), the parental-gate quiz pgPopup (PopupPGController) with answer1..4
// (AnswerController), the buy-confirm popup, the purchase message popupMessage (PopupPurchaseMsgController), the
// board and go_back; the "loading" prefab that the billing shows while it works.
using UnityEngine;

namespace Host
{
	public static class Buy
	{
		/// <summary>
		/// Order of the purchase-message texts: index i of successList and failList is
		/// Languages[i], and each text is named after it in lower case, e.g. success_korea.
		/// </summary>
		static readonly string[] Languages = { "Korea", "English", "China" };

		[Resources]
		static void Register()
		{
			// Unlike the scene objects, this sprite is built once as a prefab, when Resources.Load
			// first asks for "loading", with no parent.
			Engine.RegisterResource("loading", () => Engine.MakePrefab(() => Make.Sprite("loading", null, "loading").gameObject));
		}

		[Scene("scene_buy")]
		static void Build()
		{
			// Only the UI camera is returned, and go_back uses it as its uiCamera.
			Camera uiCamera = Common.Cameras();
			Make.Obj("board", null, 0, 0.6f).AddComponent<BoardController>();
			GameObject ui = Make.Obj("UI_BUY");
			BuyController buy = ui.AddComponent<BuyController>();
			ui.AddComponent<PurcaseAndroidManager>();
			buy.myCoinTxt = Make.Text("my_coin", ui, "", 1.5f, 0.9f);
			// One coin pack per Def.PURCHASE_VALUE entry, one unit apart from x -1: with three
			// entries they are coin01..coin03 at -1, 0 and 1, and index i ties each pack to its
			// entry.
			buy.buyCoinList = Make.Array(Def.PURCHASE_VALUE.Length, i => {
				BuyCoinController c = Make.Obj("coin0" + (i + 1), ui, -1f + i, 0).AddComponent<BuyCoinController>();
				c.index = i;
				c.costTxt = Make.Text("cost", c.gameObject, "", 0, -0.2f);
				c.valueTxt = Make.Text("value", c.gameObject, "");
				return c.gameObject;
			});
			buy.bgPopup = Make.Sprite("bg_popup", ui, "bg_popup").gameObject;

			GameObject pg = Make.Obj("pgPopup", ui);
			PopupPGController quiz = pg.AddComponent<PopupPGController>();
			quiz.quizTxt = Make.Text("quiz", pg, "", 0, 0.3f);
			quiz.answerList = Make.Array(4, i => {
				// Answers sit 0.6 apart from x -0.9 (-0.9, -0.3, 0.3, 0.9); selectAnswer counts
				// from 0 while the object names count from 1.
				AnswerController a = Make.Obj("answer" + (i + 1), pg, -0.9f + 0.6f * i, -0.2f).AddComponent<AnswerController>();
				a.selectAnswer = i;
				a.answerTxt = Make.Text("text", a.gameObject, "");
				return a.gameObject;
			});
			GameObject conform = Make.Obj("popupBuyConform", ui);
			conform.AddComponent<PopupBuyConformController>();
			// The quiz popup is popupList[0] and the buy-confirm popup is popupList[1].
			buy.popupList = new[] { pg, conform };

			GameObject message = Make.Obj("popupMessage", null, 0, 2f);
			PopupPurchaseMsgController m = message.AddComponent<PopupPurchaseMsgController>();
			m.successList = Make.Array(Languages.Length, i => Hidden(Make.Text("success_" + Languages[i].ToLower(), message, "[" + Languages[i] + "] purchase complete")));
			m.failList = Make.Array(Languages.Length, i => Hidden(Make.Text("fail_" + Languages[i].ToLower(), message, "[" + Languages[i] + "] purchase failed")));
			m.addMsgText = Make.Text("add_msg", message, "", 0, -0.3f);
			m.popupBack = Make.Sprite("popup_back", null, "popup_back").gameObject;

			ShowHideButtonController back = Make.Obj("go_back", null, -1.8f, 0.9f).AddComponent<ShowHideButtonController>();
			back.sceneName = "scene_main";
			back.uiCamera = uiCamera;
			back.addHidePosit = new Vector3(0, 1f, 0);
		}

		/// <summary>
		/// Hides a text by turning off its renderer and returns that same text, so it can be used
		/// inside Make.Array.
		/// </summary>
		static tk2dTextMesh Hidden(tk2dTextMesh text)
		{
			text.renderer.enabled = false;
			return text;
		}
	}
}
