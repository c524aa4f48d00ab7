using UnityEngine;

// the knock-back states of CharNpcController (HURT_START, HURT_END)
public class NpcController
{
	public const int STATE_HURT_MOVING = 1;
	public const int STATE_HURT_END = 2;
}
