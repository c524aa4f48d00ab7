/*
 * Each value is an index into effectList, so playing EF_64 needs at least 65 clips there.
 */
using UnityEngine;

// effect ids for GameSoundManager.playEffect
public class SoundManager
{
	public const int EF_28 = 28;
	public const int EF_30 = 30;
	public const int EF_31 = 31;
	public const int EF_51 = 51;
	public const int EF_52 = 52;
	public const int EF_55 = 55;
	public const int EF_64 = 64;
}
