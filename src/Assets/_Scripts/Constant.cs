using UnityEngine;

public class Constant
{
	//--------------------------
	public const int LANGUAGE_ID_KOREA = 0;
	public const int LANGUAGE_ID_ENGLISH = 1;
	public const int LANGUAGE_ID_CHINA = 2;
	public const int LANGUAGE_ID_JAPAN = 3;

	//--------------------------
	public const int BGM_ID_1 = 1;

	//--------------------------
	public const int EFFECT_ID_BUTTON_CLICK = 6;

	//--------------------------
	public const float COLOR_ALPHA_DEFAULT = 1.0f;
}
