/*
 * Shared ids for languages, music, chapters, popups and effects. MsgController compares the
 * language ids with GameDataManager.getLanguage(), so they must match the values stored there.
 */
using UnityEngine;

public class Constant
{
	//--------------------------
	public const int LANGUAGE_ID_KOREA = 0;
	public const int LANGUAGE_ID_ENGLISH = 1;
	public const int LANGUAGE_ID_CHINA = 2;
	/// <summary>
	/// MsgController has no list for this language, so this id hides all three of its lists.
	/// </summary>
	public const int LANGUAGE_ID_JAPAN = 3;

	//--------------------------
	public const int BGM_ID_1 = 1;

	//--------------------------
	public const int GAME_CHAPTER_1 = 1;
	public const int GAME_CHAPTER_2 = 2;
	public const int GAME_CHAPTER_3 = 3;

	//--------------------------
	public const int POPUP_ID_START = 1;	// PopupListController.POPUP_START
	public const int POPUP_ID_TUTORIAL = 7;	// PopupListController.POPUP_TUTORIAL
	public const int POPUP_BUTTON_ID_UPGRADE_STAGE = 6;	// a press id beside PopupController.PRESS_*

	//--------------------------
	public const int EFFECT_ID_BUTTON_CLICK = 6;
	public const int EFFECT_ID_SHOW_POPUP_START = 7;

	//--------------------------
	public const float COLOR_ALPHA_DEFAULT = 1.0f;
}
