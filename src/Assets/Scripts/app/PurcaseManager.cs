/*
 * Has the same shape as PurcaseAndroidManager but makes no billing calls. purchaseStart shows the
 * loading overlay, sets BUY and stores the pack index, and startPurchaseProcess only logs and
 * returns false. Within this class, only deleteLoading removes the overlay, by finding the loading
 * object by name and destroying it.
 */
using UnityEngine;

public class PurcaseManager : MonoBehaviour
{
    private const string className = "PurcaseManager";

    public const int PRODUCT_NONE = -1;
	
	const int NONE		= 0;
	const int BUY		= 1;
	const int RESTORE	= 2;
	
	const bool isTest = true;
	
	int mode;
	
	PopupPurchaseMsgController popupController;
	
	private int purchaseProduct = PRODUCT_NONE;
	
	public static bool isFirst	= true;
    void Awake()
    {
    }
	
	// Use this for initialization
	void Start ()
	{	
		getPopup();
	}

	/// <summary>
	/// Looks up the popupMessage controller only while none is cached, so later calls reuse the one
	/// found.
	/// </summary>
	void getPopup()
	{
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
		
		mode = BUY;
		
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
		
		Util.print( className, "startPurchaseProcess():ret" + ret );
		return ret;
	}
	
	
	 void OnEnable()
    {
		Util.print( className, "OnEnable()" );
    }
	
    void OnDisable()
    {
		Util.print( className, "OnDisable()" );
    }
	
	
	public void creatLoading()
	{
		GameObject obj = GameObject.Find( "loading" );
		// An existing loading object is reused. Otherwise the prefab is instantiated and renamed
		// from its (Clone) name to loading, so deleteLoading can find it.
		if( obj == null )
		{
			obj = (GameObject)Resources.Load("loading");
			if( obj != null )
			{
				GameObject objBgmController = (GameObject)Instantiate( obj );
				if( objBgmController != null )
				{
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
