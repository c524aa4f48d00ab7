/*
 * Holds an item's start and top points and turns them into waypoint lists for its movement. The
 * two type constants reuse GameDataManager's item ids.
 */
using UnityEngine;

public class ItemInfo {
	
	private const string className = "ItemInfo";
	
	public const int ITEM_TYPE_APPLE = GameDataManager.ITEM_STAR;
	public const int ITEM_TYPE_COIN = GameDataManager.ITEM_COIN;
	
	private string	id;
	private	Vector3 startPosit;
	private	Vector3 topPosit;
	
	public	ItemInfo(){
	
	}
	
	public	string ID{
		get{return id;}
		set{id = value;}
	}
	
	public	Vector3 StartPosit{
		get{return startPosit;}
		set{startPosit = value;}
	}
	
	public	Vector3 TopPosit{
		get{return topPosit;}
		set{topPosit = value;}
	}
	
	/// <summary>
	/// Returns a rise path start, mid, top and a fall path top, mid, end. The fall path ends at
	/// start height, 4/3 of the start-to-top horizontal distance away in the top's direction.
	/// Example: start (0,0) and top (1,2) give a rise midpoint of (0.25,1), a fall midpoint of
	/// (1.25,1) and an end of (1.33,0).
	/// </summary>
	public	Vector3[][]	getUpPosits(){
		Vector3[][] posits = new Vector3[2][];
		Vector3[] posits1 = new Vector3[3];
		Vector3[] posits2 = new Vector3[3];
		posits1[0] = StartPosit;
		posits1[2] = TopPosit;
		if(StartPosit.x > TopPosit.x){
			posits1[1] = new Vector3(posits1[0].x - (posits1[0].x-posits1[2].x)/4, posits1[0].y + (posits1[2].y-posits1[0].y)/2, StartPosit.z);
			posits2[0] = TopPosit;
			posits2[2] = StartPosit - new Vector3((StartPosit.x-TopPosit.x)*4/3, 0, 0);
			posits2[1] = new Vector3(posits2[0].x - Mathf.Abs(posits2[0].x-posits2[2].x)*3/4, posits2[0].y - (posits2[0].y-posits2[2].y)/2, StartPosit.z);
		}else{
			posits1[1] = new Vector3(posits1[0].x + (posits1[2].x-posits1[0].x)/4, posits1[0].y + (posits1[2].y-posits1[0].y)/2, StartPosit.z);
			posits2[0] = TopPosit;
			posits2[2] = StartPosit + new Vector3((TopPosit.x-StartPosit.x)*4/3, 0, 0);
			posits2[1] = new Vector3(posits2[0].x + Mathf.Abs((posits2[2].x-posits2[0].x))*3/4, posits2[0].y - (posits2[0].y-posits2[2].y)/2, StartPosit.z);
		}
		posits[0] = posits1;
		posits[1] = posits2;
		return posits;
	}
	
	public	Vector3[] getUpDownPosits(){
		Vector3[] point = new Vector3[3];
		point[0] = startPosit;
		point[1] = topPosit;
		// Both branches give the end point the top's x and the start's y and z, directly below the
		// top.
		if(startPosit.x >= topPosit.x){
			point[2] = startPosit - new Vector3(startPosit.x-topPosit.x, 0, 0);
		}else{
			point[2] = startPosit + new Vector3(topPosit.x-startPosit.x, 0, 0);
		}
		return point;
	}
}
