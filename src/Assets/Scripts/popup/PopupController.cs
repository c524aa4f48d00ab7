/*
 * Base state machine shared by the popups in this folder. setState stores a state number and runs
 * the matching entry hook. LateUpdatePopup, which subclasses call every frame, runs the matching
 * per-frame hook. Subclasses start iTween slides in their entry hooks and pass the state as a
 * string, so that moveComplete can tell which slide finished. Button handlers record pressID, and
 * subclasses read it when the END slide completes to choose what happens next.
 */
using UnityEngine;

public class PopupController : MonoBehaviour
{
	const string className = "PopupController";
	public const int STATE_POPUP_INIT = 0;
	public const int STATE_POPUP_NONE = 1;
	public const int STATE_POPUP_START = 2;
	public const int STATE_POPUP_ON = 3;
	public const int STATE_POPUP_END = 4;
	/// <summary>
	/// Alternate names for the same numbers. STATE_START maps to ON (3), not to STATE_POPUP_START
	/// (2). STATE_END and STATE_HIDE are both 4.
	/// </summary>
	public const int STATE_INIT = STATE_POPUP_INIT;
	public const int STATE_SHOW = STATE_POPUP_START;
	public const int STATE_START = STATE_POPUP_ON;
	public const int STATE_END = STATE_POPUP_END;
	public const int STATE_HIDE = STATE_POPUP_END;

	/// <summary>
	/// Values stored in pressID by the button handlers below.
	/// </summary>
	public const int PRESS_OK = 0;
	public const int PRESS_CANCEL = 1;
	public const int PRESS_RETRY = 2;
	public const int PRESS_EXIT = 3;
	public const int PRESS_RESTART = 4;
	public const int PRESS_GOTOBUY = 5;

	/// <summary>
	/// Holds the last value passed to setState and starts at INIT (0).
	/// </summary>
	protected int state = 0;
	/// <summary>
	/// Last button pressed. It starts at PRESS_OK (0), so it reads as OK until a handler stores
	/// another value.
	/// </summary>
	protected int pressID = 0;
	/// <summary>
	/// Index into PopupListController's list. Subclasses that set it in Awake pass it to
	/// setHidePopup to report themselves hidden.
	/// </summary>
	protected int popupID = 0;

	/// <summary>
	/// Where a slide ends when showing or hiding. Subclasses either set these through StartPopup or
	/// fill them in their own Awake.
	/// </summary>
	protected Vector3 showPosit;
	protected Vector3 hidePosit;
	protected Transform trans;
	private PopupListController popuplistController;
	protected GameController gameController;

	protected bool moveCompleteFlag = false;

	public int PopupID{
		get{return popupID;}
		set{popupID = value;}
	}
	public bool MoveCompleteFlag{
		get{return moveCompleteFlag;}
		set{moveCompleteFlag = value;}
	}

	//----------------------------------------------------------------------
	public void StartPopup()
	{
		// Caches the transform and reads the current position, so the object must already sit at
		// its hidden spot when this runs.
		trans = transform;
		hidePosit = trans.position;
		// The shown spot is 2 units below the starting position; some subclasses overwrite it
		// after this call.
		showPosit = hidePosit + new Vector3(0, -2, 0);
		// Throws if no object named Game with a GameController exists.
		gameController = GameObject.Find("Game").GetComponent<GameController>();
	}

	//----------------------------------------------------------------------
	public PopupListController getPopupListController()
	{
		// Looks up the parent's PopupListController on first use and caches it. trans must already
		// be set, by StartPopup or by the subclass.
		if(popuplistController == null){
			popuplistController = trans.parent.gameObject.GetComponent<PopupListController>();
		}
		return popuplistController;
	}

	//----------------------------------------------------------------------
	public void LateUpdatePopup()
	{
		switch(state)
		{
		// INIT and NONE have no per-frame work.
		case STATE_POPUP_INIT :
			break;
		
		case STATE_POPUP_NONE :
			break;
		
		case STATE_POPUP_START :
			updateStart();
			break;

		case STATE_POPUP_ON :
			updateOn();
			break;

		case STATE_POPUP_END :
			updateEnd();
			break;
		}
	}
	//----------------------------------------------------------------------
	//----------------------------------------------------------------------
	public virtual void updateStart(){}

	//----------------------------------------------------------------------
	public virtual void updateOn(){}

	//----------------------------------------------------------------------
	public virtual void updateEnd(){}

	//----------------------------------------------------------------------
	public int getState()
	{
		return state;
	}

	//----------------------------------------------------------------------
	public virtual void setState(int indexState)
	{
		// The state is stored before the hook runs, so a hook that starts a tween passes the new
		// state to onCompleteParams.
		state = indexState;
		switch(state)
		{
		case STATE_POPUP_INIT :
			stateInit();
			break;
		
		case STATE_POPUP_NONE :
			// NONE only records the state; the list controller uses it to mark a popup as idle.
			break;
		
		case STATE_POPUP_START :
			stateStart();
			break;

		case STATE_POPUP_ON :
			stateOn();
			break;

		case STATE_POPUP_END :
			stateEnd();
			break;
		}
	}

	//----------------------------------------------------------------------
	public virtual void stateInit(){}

	//----------------------------------------------------------------------
	public virtual void stateStart(){}

	//----------------------------------------------------------------------
	public virtual void stateOn(){}

	//----------------------------------------------------------------------
	public virtual void stateEnd(){}

	//----------------------------------------------------------------------
	public virtual void moveComplete(string index){}

	//----------------------------------------------------------------------
	public virtual void pressButtonOk(){pressID = PRESS_OK;}

	//----------------------------------------------------------------------
	public virtual void pressButtonCancel(){pressID = PRESS_CANCEL;}

	//----------------------------------------------------------------------
	public virtual void pressButtonRetry(){pressID = PRESS_RETRY;}

	//----------------------------------------------------------------------
	public virtual void pressButtonExit(){pressID = PRESS_EXIT;}

	//----------------------------------------------------------------------
	public virtual void pressButtonRestart(){pressID = PRESS_RESTART;}

	//----------------------------------------------------------------------
	public virtual void pressButtonGobuy(){pressID = PRESS_GOTOBUY;}

	//----------------------------------------------------------------------
}
