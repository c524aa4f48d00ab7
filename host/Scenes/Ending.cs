// scene_ending: "bg" (EndingController) with the texts of each language, the logo and Tommy's eyes; the ending clip's
// events fade the texts and the logo, and its end opens the all-clear popup (chapter 3) or the next-chapter popup.
using System;
using UnityEngine;

namespace Host
{
	public static class Ending
	{
		// Each popup: object name, its script, its message and its buttons (pressButtonOk / pressButtonCancel).
		static readonly object[][] Popups = {
			new object[] { "popupAllclear", typeof(PopupAllClearController), "all clear!", new[] { "btn_ok" } },
			new object[] { "popupUpgradeStage", typeof(PopupUpgradeStageController), "go to the next chapter?", new[] { "btn_ok", "btn_cancel" } },
		};

		[Scene("scene_ending")]
		static void Build()
		{
			Common.Cameras();
			GameObject bg = Make.Obj("bg");
			EndingController c = bg.AddComponent<EndingController>();
			c.sceneName = "scene_main";
			// The ending's texts start fully visible (alpha 1); the intro's start at 0.
			Intro.Texts(c, "ending", 1);
			c.logo = Make.Sprite("logo", bg, "logo", 0, 0.5f);
			c.eye_left = Make.Sprite("eye_left", bg, "eye", -0.2f, -0.5f);
			c.eye_right = Make.Sprite("eye_right", bg, "eye", 0.2f, -0.5f);
			// Each text is shown for 2 s and the next appears 1.3 s after. Text 5 is never hidden.
			// The end event fires at 15.8 s, just before the 16 s end of the clip.
			Make.Animation(bg, Make.Clip("ending", 16f,
				0.5f, "showText1", 2.5f, "hideText1", 3.8f, "showText2", 5.8f, "hideText2", 7.1f, "showText3", 9.1f, "hideText3",
				10.4f, "showText4", 12.4f, "hideText4", 13.7f, "showText5", 15.8f, "eventAnimateComplete"));
			bg.AddComponent<AnimationActionEvent>().targetObj = bg;

			foreach (object[] p in Popups) {
				// At y 2 the popup starts above the view.
				GameObject popup = Make.Obj((string)p[0], null, 0, 2f);
				Make.Text("msg", popup, (string)p[2], 0, 0.3f);
				string[] buttons = (string[])p[3];
				// Buttons are centred 0.6 apart: one button sits at 0, two sit at -0.3 and 0.3.
				for (int i = 0; i < buttons.Length; i++) Make.Sprite(buttons[i], popup, buttons[i], 0.6f * i - 0.3f * (buttons.Length - 1), -0.3f);
				// The backdrop sits at the root, not under the popup. Wire throws if the script
				// has no popupBack field.
				Make.Wire(popup.AddComponent((Type)p[1]), "popupBack", Make.Sprite((string)p[0] + "_back", null, "popup_back").gameObject);
			}
		}
	}
}
