/*
 * Short aliases for three of GameDataManager's hero ids.
 */
using UnityEngine;

// the friends' ids
public class HeroID
{
	public const int ABU = GameDataManager.HERO_ABU;
	public const int EL = GameDataManager.HERO_EL;
	public const int KOKOMY = GameDataManager.HERO_KOKOMY;
}
