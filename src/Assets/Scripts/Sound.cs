using UnityEngine;

// effect ids for GameSoundManager.playEffect
public class Sound
{
	/// <summary>
	/// Lets popups use Sound.BUTTON_OK; the value follows Constant.EFFECT_ID_BUTTON_CLICK.
	/// </summary>
	public const int BUTTON_OK = Constant.EFFECT_ID_BUTTON_CLICK;
}
