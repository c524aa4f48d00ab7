/*
 * Plain message popup with a single OK button. The reset popup opens one named popupMessage. It
 * sets its own positions instead of calling StartPopup, so gameController stays unset and popupID
 * stays 0. START shows the backdrop and slides the popup down 2 units. OK plays a click, records
 * PRESS_OK and slides the popup back up with the backdrop hidden. Neither completion does anything
 * further.
 */
using UnityEngine;

public class PopupMessageController : PopupController
{
	const string className = "PopupMessageController";

	public GameObject popupBack;

	//---------------------------------------------------------
	void Awake()
	{
		trans = transform;
		hidePosit = trans.position;
		// Same 2-unit drop that StartPopup uses, computed here because StartPopup is not called.
		showPosit = hidePosit + new Vector3(0, -2, 0);
		// The backdrop starts hidden and is shown only while the popup is up.
		popupBack.SetActiveRecursively(false);
		setState(STATE_POPUP_INIT);
	}

	void LateUpdate()
	{
		LateUpdatePopup();
	}

	//---------------------------------------------------------
	public override void stateStart()
	{
		popupBack.SetActiveRecursively(true);
		trans.position = hidePosit;
		iTween.MoveTo( gameObject, iTween.Hash( "position", showPosit, "easeType", "easeOutExpo", "time", 1.0f, "delay", 0, "oncompletetarget", gameObject, "onComplete", "moveComplete", "onCompleteParams", "" + state ) );
	}

	//---------------------------------------------------------
	public override void stateEnd()
	{
		popupBack.SetActiveRecursively(false);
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
			break;
		// The popup is not reported to any list controller when it closes.
		case STATE_POPUP_END :
			break;
		}
	}

	//---------------------------------------------------------
	public override void pressButtonOk()
	{
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		base.pressButtonOk();
		setState(STATE_POPUP_END);
	}
	//---------------------------------------------------------
}
