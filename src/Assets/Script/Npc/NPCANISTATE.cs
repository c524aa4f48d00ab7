using UnityEngine;

// the clips of CharNpcController
public class NPCANISTATE
{
	/// <summary>
	/// The gate's setStateAni handles only this value.
	/// </summary>
	public const int ANISTATE_IDLE = 0;
}
