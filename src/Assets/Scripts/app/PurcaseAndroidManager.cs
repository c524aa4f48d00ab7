/*
 * Drives a Google Play in-app purchase of coin packs through the GoogleIAB plugin events.
 * purchaseStart shows a loading overlay and initialises billing; on billing support the inventory
 * is queried, owned purchases are consumed first, billing is initialised again, and then the
 * chosen pack is bought. A successful purchase adds the pack's coins, refreshes BuyController and
 * is consumed, and the result is shown through the popupMessage popup. mode, purchaseProduct and
 * the two consume counters carry the progress between the callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class PurcaseAndroidManager : MonoBehaviour
{
    private const string className = "PurcaseAndroidManager";

    public const int PRODUCT_NONE = -1;
	
	const int NONE		= 0;
	const int BUY		= 1;
	const int RESTORE	= 2;
	
	const bool isTest = true;
	
	int mode;
	
	PopupPurchaseMsgController popupController;
	
	private int purchaseProduct = PRODUCT_NONE;
	
	/// <summary>
	/// Number of owned purchases sent for consumption in the restore step, and how many of them
	/// have been consumed so far.
	/// </summary>
	private int restoreConsumeCount;
	private int consumeCount;
	
	public static bool isFirst	= true;
    void Awake()
    {
    }
	
	// Use this for initialization
	void Start ()
	{	
		getPopup();
	}

	void getPopup()
	{
		// Lazy lookup: each success or failure path calls this before setPopup, so the popup is
		// found even if it did not exist when Start ran.
		if( popupController == null )
		{
			GameObject obj = GameObject.Find( "popupMessage" );
			if( obj != null )
			{
				popupController = obj.GetComponent<PopupPurchaseMsgController>();	
			}
		}
	}
	
	public void restoreStart()
	{
		mode = RESTORE;
		Util.print( className, "restoreStart()" );
	}
	public void purchaseStart( int productID )
	{
		creatLoading();
		
		// The purchase flow starts in RESTORE, so queryInventorySucceededEvent first consumes any
		// owned purchases before buying.
		mode = RESTORE;
		
		purchaseProduct = productID;
		
		Util.print( className, "purchaseStart() purchaseProduct::"+purchaseProduct );
		
		startPurchaseProcess();
	}
	
	public bool startRestoreProcess()
	{
		mode = RESTORE;
		Util.print( className, "startRestoreProcess()" );
		bool ret = false;
		
		Util.print( className, "restoreCompletedTransactions():ret" + ret );
		
		return ret;
	}
	
	public bool startPurchaseProcess()
	{
		Util.print( className, "startPurchaseProcess()" );
		bool ret = false;
		
		Util.print( className, "GoogleIAB.init" );
		// Only initialises billing; the flow continues in billingSupportedEvent or
		// billingNotSupportedEvent. ret is never changed, so the method returns false in every
		// case.
		GoogleIAB.init( Def.KEY );
		
		Util.print( className, "startPurchaseProcess():ret" + ret );
		return ret;
	}
	
	
	 /// <summary>
	 /// The GoogleIABManager events are static, so handlers are added on enable and removed on
	 /// disable to keep callbacks from reaching a disabled or destroyed component.
	 /// </summary>
	 void OnEnable()
    {
		Util.print( className, "OnEnable()" );
		
        // Listen to all events for illustration purposes
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }
	
    void OnDisable()
    {
		Util.print( className, "OnDisable()" );
		
        // Remove all event handlers
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

	
    private void billingSupportedEvent()
    {
        Util.print( className, "billingSupportedEvent" );
		
		Util.print( className, "GoogleIAB.queryInventory" );
		// Queries every product id in Def.PRODUCT_ID_ANDROID; the answer arrives in
		// queryInventorySucceededEvent or queryInventoryFailedEvent.
		GoogleIAB.queryInventory( Def.PRODUCT_ID_ANDROID );
    }
	
	
    private void billingNotSupportedEvent( string error )
    {
        Util.print( className, "billingNotSupportedEvent: " + error );
		
		
		deleteLoading();
		getPopup();
		popupController.setPopup( 1, "[NotSupported]" );
    }
	
	
    private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
    {
        Util.print( className, string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ));
        Prime31.Utils.logObject( purchases );
        Prime31.Utils.logObject( skus );
		
		
		
		// skus is indexed by purchaseProduct, so the sku list must hold the packs at the same
		// indexes as the BuyController buttons.
		if( mode == BUY )
		{
			Util.print( className, "purchaseProduct:sku:BUY: " + skus[purchaseProduct].productId );
			GoogleIAB.purchaseProduct( skus[purchaseProduct].productId, "purchaseProduct" );
		}
		else if( mode == RESTORE )
		{
			// All owned purchases are consumed together. For example, with two owned,
			// restoreConsumeCount becomes 2, and consumePurchaseSucceededEvent switches to BUY
			// after the second success.
			if( purchases.Count > 0 )
			{
				restoreConsumeCount	= purchases.Count;
				consumeCount		= 0;
				
				Util.print( className, "consumeProducts:sku:RESTORE:count: " + purchases.Count );
				string[] productIds = new string[purchases.Count];
				for( int i = 0 ; i < purchases.Count ; i++ )
				{
					productIds[i] = purchases[i].productId;
				}
				
				GoogleIAB.consumeProducts( productIds );
			}
			else
			{
				// With nothing owned, the restore step is skipped and the pack is bought at once.
				mode = BUY;
				
				Util.print( className, "purchaseProduct:sku:RESTORE->BUY: " + skus[purchaseProduct].productId );
				GoogleIAB.purchaseProduct( skus[purchaseProduct].productId, "purchaseProduct" );
			}
		}
    }
	
	
    private void queryInventoryFailedEvent( string error )
    {
        Util.print( className, "queryInventoryFailedEvent: " + error );
		
		deleteLoading();
		getPopup();
		popupController.setPopup( 1, "[InventoryFailed]" );
    }
	
	
	private void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Util.print( className, "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
	
	
    private void purchaseSucceededEvent( GooglePurchase purchase )
    {
        Util.print( className, "purchaseSucceededEvent: " + purchase );
		
		deleteLoading();
		
		
		// Coins are granted only when the purchased id matches the chosen pack; the purchase is
		// consumed below in either case.
		if( Def.PRODUCT_ID_ANDROID[purchaseProduct].Equals( purchase.productId ) )
		{
			Util.print( className, "purchased product: " + purchase.productId );
			
			switch( purchaseProduct )
			{
			case 0:
				Util.print( className, "PURCHASE1" );
				break;
			case 1:
				Util.print( className, "PURCHASE2" );
				break;
			case 2:
				Util.print( className, "PURCHASE3" );
				break;
				
			}
			
			// Adds the pack's Def.PURCHASE_VALUE to the stored coins, then redraws the coin label
			// in the shop scene.
			GameDataManager.setCoinScore( GameDataManager.getCoinScore() + Def.PURCHASE_VALUE[purchaseProduct] );
			
			GameObject objBuy = GameObject.Find( "UI_BUY" );
			BuyController buyController = objBuy.GetComponent<BuyController>();
			buyController.refreshMyCoin();
		}
		
		else
		{
			Util.print( className, "critical error not target purchased product: " + purchase.productId );
		}
		
		GoogleIAB.consumeProduct( purchase.productId );
    }
	
	
    private void purchaseFailedEvent( string error )
    {
		Util.print( className, "purchaseFailedEvent: " + error );
		
		
		
		deleteLoading();
		getPopup();
		popupController.setPopup( 1, "[purchaseFailed]" );
		
		
    }
	
	
    private void consumePurchaseSucceededEvent( GooglePurchase purchase )
    {
        Util.print( className, "consumePurchaseSucceededEvent: " + purchase );
		
		// In BUY this ends the flow with the success popup; in RESTORE it counts toward
		// restoreConsumeCount.
		switch( mode )
		{
			case BUY :
				
				deleteLoading();
			
				getPopup();
				popupController.setPopup( 0, "[success:P&C]" );
				
				Util.print( className, "consumePurchaseSucceededEvent:BUY: " + purchase.productId );
				
				break;
				
			case RESTORE :
				
				consumeCount++;
				
				if( consumeCount >= restoreConsumeCount )
				{
					mode = BUY;
					// Re-initialising billing fires billingSupportedEvent again, and with mode now
					// BUY the inventory answer goes straight to purchaseProduct.
					StartCoroutine( iABInitStart() );
				}
				
				Util.print( className, "consumePurchaseSucceededEvent:RESTORE: " + purchase.productId );
				
				break;
		}
		
		
		
    }
	
	private IEnumerator iABInitStart()
	{
		
		Util.print( className, "iABInitStart1" );
		
		yield return new WaitForSeconds( 2.0f );
		
		Util.print( className, "iABInitStart2" );
		
		GoogleIAB.init( Def.KEY );
	}
	
	
    private void consumePurchaseFailedEvent( string error )
    {
        Util.print( className, "consumePurchaseFailedEvent: " + error );
		
		switch( mode )
		{
			case BUY :
				
				deleteLoading();
			
				getPopup();
				// Coins were already added in purchaseSucceededEvent, so a failed consume in BUY
				// still shows popup type 0, only with a different message.
				popupController.setPopup( 0, "[success:P]" );
				
				Util.print( className, "consumePurchaseFailedEvent:BUY: " + error );
				
				
				break;
				
			// In RESTORE a failed consume ends the flow: the overlay is removed, a failure popup
			// is shown and no purchase is made.
			case RESTORE :
				
				deleteLoading();
			
				getPopup();
				popupController.setPopup( 1, "[consumePurchaseFailed]" );
				
				Util.print( className, "consumePurchaseFailedEvent:RESTORE: " + error );
				
				break;
		}
    }
	
	public void creatLoading()
	{
		GameObject obj = GameObject.Find( "loading" );
		if( obj == null )
		{
			obj = (GameObject)Resources.Load("loading");
			if( obj != null )
			{
				GameObject objBgmController = (GameObject)Instantiate( obj );
				if( objBgmController != null )
				{
					// The clone is renamed from the (Clone) name Instantiate gives, so
					// deleteLoading can find the overlay by name; an existing loading object is
					// reused.
					objBgmController.name = "loading";
				}
				else
				{
					Util.print( className, "can't find obj" );
				}
			}
			else
			{
				Util.print( className, "can't find bgmObj" );
			}
		}
	}
	
	public void deleteLoading()
	{
		GameObject obj = GameObject.Find( "loading" );
		if( obj != null )
		{
			Destroy( obj );
		}
	}
}
