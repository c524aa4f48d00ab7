using UnityEngine;

// effect ids for GameSoundManager.playEffect
public class SoundEffect
{
	/// <summary>
	/// This literal must change along with that controller's constant.
	/// </summary>
	public const int AbuBullet3Bomb = 38;	// BulletAbu01Controller.SOUND_ABU_ATTACK, the same bomb
}
