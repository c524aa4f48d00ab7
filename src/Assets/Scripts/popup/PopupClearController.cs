/*
 * Shows the stage-clear banner and moves on to the result step by itself, with no button needed.
 * Awake snaps the popup to its parent's position, keeps that as the hidden spot and sets the shown
 * spot 1.8 units lower. START plays a sound and slides the banner down. When that slide ends,
 * moveComplete enters END, which slides it back up. When the return slide ends, the list
 * controller is told the banner is hidden and the game switches to its result state.
 */
using UnityEngine;

public class PopupClearController : PopupController
{
	const string className = "PopupClearController";

	//---------------------------------------------------------
	void Awake()
	{
		popupID = PopupListController.POPUP_CLEAR;
		// Must come before StartPopup, which takes the current position as hidePosit, so the
		// hidden spot equals the parent's position.
		this.transform.position = this.transform.parent.transform.position;
		StartPopup();

		// Replaces the 2-unit drop that StartPopup set, so the banner stops 1.8 units below the
		// parent.
		showPosit = hidePosit + new Vector3(0, -1.8f, 0);

		setState(STATE_POPUP_INIT);
	}

	void LateUpdate()
	{
		LateUpdatePopup();
	}

	//---------------------------------------------------------
	public override void stateStart()
	{
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(19);
		trans.position = hidePosit;
		iTween.MoveTo( gameObject, iTween.Hash( "position", showPosit, "easeType", "easeOutExpo", "time", 1.0f, "delay", 0, "oncompletetarget", gameObject, "onComplete", "moveComplete", "onCompleteParams", "" + state ) );
	}

	//---------------------------------------------------------
	public override void stateEnd()
	{
		trans.position = showPosit;
		iTween.MoveTo( gameObject, iTween.Hash( "position", hidePosit, "easeType", "easeOutExpo", "time", 1.0f, "delay", 0, "oncompletetarget", gameObject, "onComplete", "moveComplete", "onCompleteParams", "" + state ) );
	}

	//---------------------------------------------------------
	public override void moveComplete(string index)
	{
		Util.print( className, "moveComplete()"+index );
		// The string holds the state that was current when the tween began, e.g. "2" for START or
		// "4" for END.
		int indexValue = int.Parse(index);
		switch(indexValue)
		{
		case STATE_POPUP_START :
			// The banner goes straight from fully shown into its hide slide.
			setState(STATE_POPUP_END);
			break;
		case STATE_POPUP_END :
			getPopupListController().setHidePopup(popupID);
			gameController.setState(GameController.STATE_RESULT);
			break;
		}
	}

	//---------------------------------------------------------
	public override void pressButtonOk()
	{
		// Time runs at normal speed again before the hide slide starts.
		Time.timeScale = 1.0f;
		setState(STATE_POPUP_END);
	}

	//---------------------------------------------------------
}
