/*
 * Asks the player to confirm wiping saved data. pressResetShowButton shows the background object
 * and slides the popup down, and when that slide ends the popup enters ON. OK or Cancel plays a
 * click, records pressID and slides the popup back. After that slide, OK resets GameDataManager
 * data, tells the language, sound-bar and message objects to refresh, and opens the popupMessage
 * notice. Cancel only hides the background.
 */
using UnityEngine;

public class PopupResetController : PopupController
{
	const string className = "PopupResetController";

	/// <summary>
	/// Background object shown with the popup; it is hidden in INIT and after Cancel.
	/// </summary>
	public GameObject bg_popup;

	//---------------------------------------------------------
	void Awake()
	{
		trans = transform;
		hidePosit = trans.position;
		showPosit = hidePosit + new Vector3(0, -2, 0);
		setState(STATE_POPUP_INIT);
	}

	void LateUpdate()
	{
		LateUpdatePopup();
	}

	//---------------------------------------------------------
	public override void stateInit()
	{
		// stateInit runs from Awake through setState, so the background starts hidden and the
		// popup sits at its hidden spot.
		bg_popup.SetActiveRecursively(false);
		trans.position = hidePosit;
	}

	//---------------------------------------------------------
	public override void stateStart()
	{
		bg_popup.SetActiveRecursively(true);
		// Each show starts from hidePosit, even if the previous slide had not finished.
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
		int indexValue = int.Parse(index);
		switch(indexValue)
		{
		case STATE_POPUP_START :
			setState(STATE_POPUP_ON);
			break;
		case STATE_POPUP_END :
			
			// pressID is read only after the hide slide, so the choice takes effect once the popup
			// is out of view.
			if(pressID == PRESS_OK)
			{
				// The reset runs before the refresh calls, so they read the cleared data.
				GameDataManager.resetData();

				// Each lookup throws if the named object or its component is missing.
				GameObject.Find("language").GetComponent<LanguageController>().refreshFocus();
				GameObject.Find("bgsound").GetComponent<BgSoundController>().refreshSoundBar();
				GameObject.Find("efsound").GetComponent<EffectSoundController>().refreshSoundBar();
				GameObject.Find("MsgControl").GetComponent<MsgController>().refreshLanguage();
				// Opens the notice popup, whose own OK closes it.
				GameObject.Find("popupMessage").GetComponent<PopupMessageController>().setState(STATE_POPUP_START);
			}
			else if(pressID == PRESS_CANCEL)
			{
				bg_popup.SetActiveRecursively(false);
			}
			
			break;
		}
	}

	//---------------------------------------------------------
	public void pressResetShowButton()
	{
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		// Plays the click and then starts the show slide.
		setState(STATE_POPUP_START);
	}

	//---------------------------------------------------------
	public override void pressButtonOk()
	{
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		base.pressButtonOk();
		setState(STATE_POPUP_END);
	}

	//---------------------------------------------------------
	public override void pressButtonCancel()
	{
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		base.pressButtonCancel();
		setState(STATE_POPUP_END);
	}
	//---------------------------------------------------------
}
