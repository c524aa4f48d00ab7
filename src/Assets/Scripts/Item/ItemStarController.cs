/*
 * A star item with item ID 0. Showing and hiding only switch its mesh renderer instead of
 * deactivating the object, and the shared item logic runs each frame only while that renderer is
 * on. So a hidden star keeps its object active but stays frozen.
 */
using UnityEngine;

/**
* ItemStarController
* @version 1.0
*/

public class ItemStarController : ItemController
{
	
	private const string className = "ItemStarController";
	
	public MeshRenderer meshRenderer;
	
	// Use this for initialization
	void Start ()
	{
		itemID = 0;
		startItem();
	}

	public override void enableItem ()
	{
		((Renderer)meshRenderer).enabled = true;
		setState(ItemController.STATE_START);
	}

	public override void disableItem ()
	{
		((Renderer)meshRenderer).enabled = false;
		setState(ItemController.STATE_INIT);
	}
	
	void LateUpdate ()
	{
		if (((Renderer)meshRenderer).enabled) {
			LateUpdateItem();
		}
	}
	
	public override void setState (int indexState)
	{
		base.setState(indexState);		
	}
}
