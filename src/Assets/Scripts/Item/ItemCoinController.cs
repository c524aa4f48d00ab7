/*
 * Coin pickup with itemID 1: Start calls startItem, LateUpdate forwards each frame to
 * LateUpdateItem, and setState only forwards to the base class.
 */
using UnityEngine;

public class ItemCoinController : ItemController
{
	const string className = "ItemCoinController";

	void Start () {
		itemID = 1;
		startItem ();
	}
	
	void LateUpdate()
	{
		LateUpdateItem ();
	}

	//----------------------------------------------------------------------
	//
	//
	//		s e t S t a t e
	//
	//
	//---------------------------------------------------------------------
	public override void setState(int indexState) {
		base.setState(indexState);
	}
}
