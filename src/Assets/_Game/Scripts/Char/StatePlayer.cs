/*
 * Int constants in two sets that both start at 0: the hero states 0 to 12 and the hurt states 0 to
 * 2.
 */
using UnityEngine;

// the states of the tree (CharTreeController); dying and dead are CharHeroController's STATE_DIE_START and STATE_DIE_END
public class StatePlayer
{
	public const int STATE_HERO_IDLE = 0;
	public const int STATE_HERO_MOVE = 1;
	public const int STATE_HERO_ATTACK = 2;
	public const int STATE_HERO_STOP = 3;
	public const int STATE_HERO_HURT = 4;
	public const int STATE_HERO_VICTORY = 5;
	public const int STATE_HERO_FIRE = 6;
	public const int STATE_HERO_IDLE_ANI = 7;
	public const int STATE_HERO_DIE = 8;
	public const int STATE_HERO_DIE_ING = 9;
	public const int STATE_HERO_MOVE_ANI = 10;
	public const int STATE_HERO_ATTACK_ANI = 11;
	public const int STATE_HERO_ATTACK_ANI_COMPLETE = 12;

	/// <summary>
	/// These overlap the hero states' values, so a value can be told apart only by the field that
	/// holds it.
	/// </summary>
	public const int STATE_HURT_HURT_HURT_NONE = 0;
	public const int STATE_HURT_HURT_ING = 1;
	public const int STATE_HURT_HURT_COMPLETE = 2;
}
