using UnityEngine;

// the Tommy forms of the shop
public class ShopController
{
	public const int TOMMY_KNIGHT = GameDataManager.ID_TOMMY_002;
}
