using UnityEngine;

// the states of CharNpcController
public class NPCSTATE
{
	public const int MOVE = 0;
	public const int ATTACK = 1;
	public const int HURT = 2;
	/// <summary>
	/// Bullets compare getState() with a literal 3, so DIE must stay 3.
	/// </summary>
	public const int DIE = 3;
}
