/*
 * Owns the eight game popups, found as children by name, and the shared back sprite, and connects
 * them to GameController. setShowPopupID remembers which popup is up, shows the back sprite and
 * puts that popup in START. When a popup finishes hiding, it calls setHidePopup. That method maps
 * the popup to a GameController state, hides the back sprite (except for the result popup),
 * returns the remembered popup to NONE and reports the state through setStateComplete. The arrays
 * are built in Start, so neither method works before then.
 */
using UnityEngine;

public class PopupListController : MonoBehaviour
{
	/// <summary>
	/// Popup IDs. Each is also the index into popupList and POPUP_NAME, and POPUP_NUM is the count.
	/// </summary>
	public const int POPUP_LOADING = 0;
	public const int POPUP_START = 1;
	public const int POPUP_PAUSE = 2;
	public const int POPUP_CLEAR = 3;
	public const int POPUP_OVER = 4;
	public const int POPUP_RETRY = 5;
	public const int POPUP_RESULT = 6;
	public const int POPUP_TUTORIAL = 7;
	public const int POPUP_NUM = 8;

	/// <summary>
	/// Child object names in ID order. Reordering this array or the IDs breaks the lookup in Start.
	/// </summary>
	public static string[] POPUP_NAME = new string[]{
		"popupLoading",
		"popupStart",
		"popupPause",
		"popupClear",
		"popupOver",
		"popupRetry",
		"popupResult",
		"popupTutorial"
	};

	private Vector3 basePosit;
	private Vector3 baseBgPosit;
	private Vector3 baseTitlePosit;
	private Transform trans;

	/// <summary>
	/// ID of the popup most recently passed to setShowPopupID.
	/// </summary>
	private int popupID;

	private tk2dSprite backSprite;

	private PopupController[] popupList;
	/// <summary>
	/// Each popup's world position as found in Start.
	/// </summary>
	private Vector3[] basePositPopupList;

	private GameController gameController;

	private GameSoundManager soundManager;

	//----------------------------------------------------------------------
	void Awake()
	{
	}

	//----------------------------------------------------------------------
	void Start()
	{
		soundManager = GameObject.Find("sound").GetComponent<GameSoundManager>();
		gameController = GameObject.Find("Game").GetComponent<GameController>();

		popupList = new PopupController[POPUP_NUM];
		basePositPopupList = new Vector3[POPUP_NUM];
		for(int i = 0 ; i < popupList.Length ; i++)
		{
			// Throws if a child with this name is missing or has no PopupController.
			popupList[i] = transform.FindChild(POPUP_NAME[i]).gameObject.GetComponent<PopupController>();
			basePositPopupList[i] = popupList[i].transform.position;
		}

		backSprite = transform.FindChild("popup_back").gameObject.GetComponent<tk2dSprite>();

		trans = transform;
		basePosit = trans.position;

		// The back sprite starts hidden until a popup is shown.
		backSprite.gameObject.SetActiveRecursively(false);
	}

	//----------------------------------------------------------------------
	void Update()
	{
	}

	//----------------------------------------------------------------------
	public void setHidePopup(int popupid)
	{
		// Stays 0 if popupid matches none of the cases below.
		int nextState = 0;

		switch(popupid)
		{
		case POPUP_LOADING :
			nextState = GameController.STATE_LOADING;
			backSprite.gameObject.SetActiveRecursively(false);
			break;

		case POPUP_START :
			nextState = GameController.STATE_START;
			backSprite.gameObject.SetActiveRecursively(false);
			break;

		case POPUP_PAUSE :
			nextState = GameController.STATE_PAUSE;
			backSprite.gameObject.SetActiveRecursively(false);
			break;

		case POPUP_CLEAR :
			nextState = GameController.STATE_CLEAR;
			backSprite.gameObject.SetActiveRecursively(false);
			break;

		case POPUP_OVER :
			nextState = GameController.STATE_OVER;
			backSprite.gameObject.SetActiveRecursively(false);
			break;

		case POPUP_RETRY :
			nextState = GameController.STATE_RETRY;
			backSprite.gameObject.SetActiveRecursively(false);
			break;

		// The back sprite is left on here, unlike every other case.
		case POPUP_RESULT :
			nextState = GameController.STATE_RESULT;
			break;

		case POPUP_TUTORIAL :
			nextState = GameController.STATE_TUTORIAL;
			backSprite.gameObject.SetActiveRecursively(false);
			break;
		}

		// Resets the popup recorded by setShowPopupID, which is not necessarily popupid; the two
		// match when the popup that reports is the one last shown.
		popupList[popupID].setState(PopupController.STATE_POPUP_NONE);
		// GameController receives the state that belongs to the popup that just closed, e.g.
		// POPUP_PAUSE gives STATE_PAUSE.
		gameController.setStateComplete(nextState);
	}

	//----------------------------------------------------------------------
	public PopupController[] getPopupList()
	{
		return popupList;
	}

	//----------------------------------------------------------------------
	public int getPopupID()
	{
		return popupID;
	}

	//----------------------------------------------------------------------
	public void setShowPopupID(int indexID)
	{
		soundManager.playEffectForStop();
		
		popupID = indexID;

		// Every valid ID turns the back sprite on.
		switch(popupID)
		{
		case POPUP_LOADING :
			backSprite.gameObject.SetActiveRecursively(true);
			break;

		case POPUP_START :
			backSprite.gameObject.SetActiveRecursively(true);
			break;

		case POPUP_PAUSE :
			backSprite.gameObject.SetActiveRecursively(true);
			break;

		case POPUP_CLEAR :
			backSprite.gameObject.SetActiveRecursively(true);
			break;

		case POPUP_OVER :
			backSprite.gameObject.SetActiveRecursively(true);
			break;

		case POPUP_RETRY :
			backSprite.gameObject.SetActiveRecursively(true);
			break;

		case POPUP_RESULT :
			backSprite.gameObject.SetActiveRecursively(true);
			break;

		case POPUP_TUTORIAL :
			backSprite.gameObject.SetActiveRecursively(true);
			break;

		}
		// An ID outside 0 to 7 throws here.
		popupList[popupID].setState(PopupController.STATE_POPUP_START);
	}
}
