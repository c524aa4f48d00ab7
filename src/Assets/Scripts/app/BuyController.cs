/*
 * Runs the coin shop scene as a small state machine over a dimmed background and two popups.
 * Choosing a coin pack opens the question popup, a correct answer opens the purchase confirm
 * popup, and confirming hides the popups. After one second it hands the chosen pack index to
 * PurcaseAndroidManager on the same UI_BUY object. Start must fill the popup and pack controller
 * arrays and find the board before its closing setState(STATE_NONE), which reads them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuyController : MonoBehaviour
{
	
	private const string className = "BuyController";
	
	
	public const int STATE_NONE					= 0;
	public const int STATE_PG_POPUP				= 1;
	public const int STATE_BUY_CONFORM_POPUP	= 2;
	public const int STATE_BUY_CONFORM_POPUP_END= 3;
	public const int STATE_ALL_HIDE				= 4;
	
	public const int POPUP_PG					= 0;
	public const int POPUP_BUY_CONFORM			= 1;
	
	private int state;
	
	public tk2dTextMesh myCoinTxt;
	
	public GameObject[] popupList;
	
	/// <summary>
	/// Filled in Start from popupList. setState indexes it by POPUP_PG (0) and POPUP_BUY_CONFORM
	/// (1), so popupList needs at least two entries.
	/// </summary>
	PopupController[] popupListController;
	
	public GameObject bgPopup;
	
	public GameObject[] buyCoinList;
	
	BuyCoinController[] buyCoinController;
	
	/// <summary>
	/// Pack index chosen by selectBuyButton, later used as the product index for the purchase.
	/// </summary>
	private int selectButton;
	
	BoardController boardController;

	void Start ()
	{
		GameDataManager.setPlayScene( "scene_buy" );
		// checkSound runs first so the shared sound object exists before any button here plays an
		// effect.
		checkSound();
		checkBgm( 1 );
		
		refreshMyCoin();
		
		if( popupList != null && popupList.Length > 0 )
		{
			Util.print( className, "length::"+popupList.Length );
			popupListController = new PopupController[popupList.Length];
			for( int i=0 ; i<popupList.Length ; i++ )
			{
				popupListController[i] = popupList[i].GetComponent<PopupController>();
			}
		}
		
		if( buyCoinList!=null && buyCoinList.Length>0 )
		{
			buyCoinController = new BuyCoinController[buyCoinList.Length];
			for( int i=0 ; i < buyCoinList.Length ; i++ )
			{
				buyCoinController[i] = buyCoinList[i].GetComponent<BuyCoinController>();
				// Pack i takes its cost and value from slot i of Def.PURCHASE_COST and
				// Def.PURCHASE_VALUE, so buyCoinList must not be longer than those arrays.
				buyCoinController[i].setInfo( Def.PURCHASE_COST[i], Def.PURCHASE_VALUE[i].ToString() );
			}
		}
		
		boardController = GameObject.Find( "board" ).GetComponent<BoardController>();
		
		setState( STATE_NONE );
	}
	
	void Update ()
	{
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			GameObject go = GameObject.Find( "go_back" );
			go.GetComponent<ShowHideButtonController>().pressGotoScene();
		}
	}
	
	public void setPopupAllHide()
	{
		setState( STATE_ALL_HIDE );
	}
	
	public void refreshMyCoin()
	{
		myCoinTxt.text = GameDataManager.getCoinScore().ToString();
		myCoinTxt.Commit();		
	}

	public int getState()
	{
		return state;
	}
	/// <summary>
	/// The new state is stored before acting, so getState reports it even for values the switch
	/// does not handle, which change nothing on screen.
	/// </summary>
	public void setState( int indexState )
	{
		state = indexState;
		
		switch( state )
		{
		case STATE_NONE:
			bgPopup.SetActiveRecursively( false );
			for( int i = 0 ; i < popupListController.Length ; i++ )
			{
				popupListController[i].setState( 0 );
			}
			
			boardController.setState(0);
				
			break;
		case STATE_PG_POPUP:
			bgPopup.SetActiveRecursively( true );
			popupListController[POPUP_PG].setState( 2 );
			break;
		case STATE_BUY_CONFORM_POPUP:
			bgPopup.SetActiveRecursively( true );
			popupListController[POPUP_PG].setState( 4 );
			popupListController[POPUP_BUY_CONFORM].setState( 2 );
			break;
		case STATE_BUY_CONFORM_POPUP_END:
			bgPopup.SetActiveRecursively( false );
			popupListController[POPUP_BUY_CONFORM].setState( 4 );
			break;
		case STATE_ALL_HIDE:
			bgPopup.SetActiveRecursively( false );
			
			// Only popups whose own state is 3 are moved to state 4; popups in other states are
			// left alone.
			for( int i = 0 ; i < popupListController.Length ; i++ )
			{
				if( popupListController[i].getState() == 3 )
				{
					popupListController[i].setState( 4 );
				}
			}
			break;
		}
	}
	
	public void selectBuyButton( int indexButton )
	{
		selectButton = indexButton;
		
		setState( STATE_PG_POPUP );
	}
	
	public int getSelectButton()
	{
		return selectButton;
	}
	
	public void pressButtonStart()
	{
		// A press counts only once the confirm popup's MoveCompleteFlag is true; otherwise nothing
		// happens and no purchase starts.
		if( popupListController[POPUP_BUY_CONFORM].MoveCompleteFlag == true )
		{
			setPopupAllHide();
			
			StartCoroutine( startPurchase() );
		}
	}
	
	private IEnumerator startPurchase()
	{
		// setPopupAllHide has just turned the background off; turning it back on keeps it shown
		// through the one second wait and the purchase.
		bgPopup.SetActiveRecursively( true );
		
		yield return new WaitForSeconds(1.0f);
		
		GameObject objBuy = GameObject.Find( "UI_BUY" );
		PurcaseAndroidManager androidManager = objBuy.GetComponent<PurcaseAndroidManager>();
		androidManager.purchaseStart( selectButton );
	}

	//----------------------------------------------------
	// common
	//----------------------------------------------------
	public void checkBgm( int bgmID )
	{
		GameObject obj = GameObject.Find( "bgm" );
		if( obj != null )
		{
			//Bgm변경
			BgmController bgmController = obj.GetComponent<BgmController>();
			bgmController.setBgm( bgmID );
		}
		else
		{
			// When no bgm object exists, the prefab is loaded from Resources and the clone is
			// renamed to bgm. Instantiate names it with a (Clone) suffix, and GameObject.Find
			// looks up the plain name.
			obj = (GameObject)Resources.Load("bgm");
			if( obj != null )
			{
				GameObject objBgmController = (GameObject)Instantiate( obj );
				if( objBgmController != null )
				{
					objBgmController.name = "bgm";
					BgmController bgmController = objBgmController.GetComponent<BgmController>();
					if( bgmController != null )
					{
						bgmController.setBgm( bgmID );
					}
					else
					{
						Util.print( className, "can't find bgmController" );
					}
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
	
	public void checkSound()
	{
		GameObject obj = GameObject.Find( "sound" );
		if( obj == null )
		{
			obj = (GameObject)Resources.Load("sound");
			if( obj != null )
			{
				GameObject objBgmController = (GameObject)Instantiate( obj );
				if( objBgmController != null )
				{
					objBgmController.name = "sound";
				}
			}
		}
	}
	
}
