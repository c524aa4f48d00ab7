using UnityEngine;

// the hero an enemy aims at
public class NPCGUID
{
	/// <summary>
	/// -1 means no target. The others reuse GameDataManager hero IDs.
	/// </summary>
	public const int UnTarget = -1;
	public const int TOMMY = GameDataManager.HERO_TS;
	public const int TREE = GameDataManager.HERO_TREE;
}
