// scene_stage: three pages of ten stage doors on "Content" (StageListController), the coin cases over pages 2 and 3,
// the coin board, the "go to shop" popup, the first visit's tutorial, the back button and "UI_STAGE".
using UnityEngine;

namespace Host
{
	public static class Stage
	{
		/// <summary>
		/// Page p sits at x 5.12·p, so the third page is at 10.24.
		/// </summary>
		const float PageWidth = 5.12f;

		[Scene("scene_stage")]
		static void Build()
		{
			Common.Cameras();
			Make.Obj("Game"); // PopupController.StartPopup looks it up
			GameObject back = Make.Sprite("stage_back", null, "popup_back").gameObject;
			// The backdrop stays hidden until a popup shows it.
			back.SetActive(false);
			GameObject content = Make.Obj("Content");
			content.AddComponent<StageListController>().popupBack = back;
			// One particle prefab is shared by both cases.
			GameObject particle = Engine.MakePrefab(() => Make.Obj("particle_buy"));
			for (int p = 0; p < 3; p++) {
				GameObject page = Make.Obj("page0" + (p + 1), content, PageWidth * p);
				for (int i = 0; i < 10; i++) {
					// Doors are named stage01..stage30 and laid out in two rows of five. For
					// example p 1, i 7 gives stage18 at x 0, y -0.4.
					GameObject door = Make.Obj(string.Format("stage{0:00}", p * 10 + i + 1), page, -1.6f + 0.8f * (i % 5), 0.4f - 0.8f * (i / 5));
					Make.Text("numtxt", door, "");
					Make.Text("stagetxt", door, "stage", 0, 0.2f);
					Make.Sprite("good", door, "", 0, -0.2f);
					Make.Sprite("ButtonSprite", door, "door");
					Make.Sprite("rock", door, "rock");
					door.AddComponent<StageButtonController>();
				}
				// The first page has no case, so the cases get caseID 2 and 3.
				if (p == 0) continue;
				StageCaseController c = Make.Obj("case" + (p + 1), page).AddComponent<StageCaseController>();
				c.caseID = p + 1;
				c.costTxt = Make.Text("cost", c.gameObject, "");
				c.particleBuy = particle;
			}
			GameObject board = Make.Obj("scoreboard", null, 1.8f, 1.3f);
			board.AddComponent<CoinController>().coinTxt = Make.Text("coin", board, "");
			GameObject gobuyBack = Make.Sprite("gobuy_back", null, "popup_back").gameObject;
			Make.Obj("popupGobuy", null, 0, 2f).AddComponent<PopupGobuyController>().popupBack = gobuyBack;
			PopupTutorialStageController tutorial = Make.Obj("popupTutorialStage", null, 0, 2f).AddComponent<PopupTutorialStageController>();
			tutorial.stepList = Make.Array(2, i => {
				GameObject step = Make.Obj("step0" + (i + 1), tutorial.gameObject);
				step.AddComponent<TutorialStepContoller>();
				return step;
			});
			ShowHideButtonController goBack = Make.Obj("go_back", null, -2.2f, 1.3f).AddComponent<ShowHideButtonController>();
			goBack.sceneName = "scene_main";
			goBack.addHidePosit = new Vector3(0, 1f, 0);
			// last: its Start shows the tutorial's first step after the popup's Start has hidden them all
			Make.Obj("UI_STAGE").AddComponent<StageUIController>().popupTutorialStage = tutorial;
		}
	}
}
