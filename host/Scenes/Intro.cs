// The intro (its name is the scene's, not the code's): texts of each language faded in and out by the intro clip's
// events; the clip's end, the skip button (pressGotoScene) or the easter-egg button (pressGotoEasterEgg) leaves.
using UnityEngine;

namespace Host
{
	public static class Intro
	{
		static readonly string[] Languages = { "Korea", "English", "China", "Japan" };

		// The four texts of each language (textListKorea, ...) under the controller's object, at the alpha they start with.
		public static void Texts(Component c, string what, float alpha)
		{
			// The fields are textListKorea .. textListJapan, and Wire throws if one is missing.
			// The four texts of a language sit at y 0.5, 0.2, -0.1 and -0.4.
			foreach (string language in Languages)
				Make.Wire(c, "textList" + language, Make.Array(4, i => {
					tk2dTextMesh t = Make.Text(language.ToLower() + "_text" + (i + 1), c.gameObject, "[" + language + "] " + what + " " + (i + 1), 0, 0.5f - 0.3f * i);
					// Alpha 0 makes the texts fade in; alpha 1 starts them fully visible.
					t.color = new Color(1, 1, 1, alpha);
					return t;
				}));
		}

		[Scene(Game.FirstScene)]
		static void Build()
		{
			Common.Cameras();
			GameObject intro = Make.Obj("intro");
			IntroController c = intro.AddComponent<IntroController>();
			c.sceneName = "scene_main";
			Texts(c, "intro", 0);
			// The same 2 s / 1.3 s rhythm as the ending, with four texts; the end event fires at
			// 13.8 s of the 14 s clip.
			Make.Animation(intro, Make.Clip("intro", 14f,
				0.5f, "showText1", 2.5f, "hideText1", 3.8f, "showText2", 5.8f, "hideText2",
				7.1f, "showText3", 9.1f, "hideText3", 10.4f, "showText4", 12.4f, "hideText4", 13.8f, "eventAnimateComplete"));
			intro.AddComponent<AnimationActionEvent>().targetObj = intro;
			Make.Sprite("btn_skip", intro, "skip", 1.5f, -0.8f);
			Make.Sprite("btn_easteregg", intro, "easteregg", -1.5f, -0.8f);
		}

		[Scene("scene_easteregg")]
		static void BuildEasterEgg()
		{
			Common.Cameras();
			Make.Sprite("easteregg", null, "easteregg");
		}
	}
}
