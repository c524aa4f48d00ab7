/*
 * A coin pack button. setInfo fills its price and coin texts, and a press passes its index to the
 * BuyController on the UI_BUY object.
 */
using UnityEngine;

public class BuyCoinController : MonoBehaviour {
	
	
	private const string className = "BuyCoinController";
	
	public tk2dTextMesh costTxt;
	public tk2dTextMesh valueTxt;
	
	public int index;
	
	public void setInfo( string cost, string value )
	{
		costTxt.text = cost;
		costTxt.Commit();
		valueTxt.text = value;
		valueTxt.Commit();
	}
	
	public void pressButton()
	{
		BuyController buyController = GameObject.Find( "UI_BUY" ).GetComponent<BuyController>();
		if( buyController != null )
		{
			buyController.selectBuyButton( index );
		}
	}
}
