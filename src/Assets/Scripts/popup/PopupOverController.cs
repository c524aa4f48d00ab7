/*
 * Game-over banner that shows itself, plays a sound and then hides by itself. When the show slide
 * completes, it enters END straight away. When the hide slide completes, it asks GameController
 * for its retry state. The Retry and OK buttons can cut this short: they record pressID, restore
 * the time scale and enter END early.
 */
using UnityEngine;

public class PopupOverController : PopupController
{
	const string className = "PopupOverController";

	//---------------------------------------------------------
	void Awake()
	{
		popupID = PopupListController.POPUP_OVER;

		// The parent's position becomes the hidden spot in StartPopup.
		this.transform.position = this.transform.parent.transform.position;

		StartPopup();
		setState(STATE_POPUP_INIT);
	}

	void LateUpdate()
	{
		LateUpdatePopup();
	}

	//---------------------------------------------------------
	public override void stateStart()
	{
		trans.position = hidePosit;
		iTween.MoveTo( gameObject, iTween.Hash( "position", showPosit, "easeType", "easeOutExpo", "time", 1.0f, "delay", 0, "oncompletetarget", gameObject, "onComplete", "moveComplete", "onCompleteParams", "" + state ) );
		// The sound starts as the slide begins, after the tween is set up.
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(20);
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
			// The banner hides as soon as it is fully shown.
			setState(STATE_POPUP_END);
			break;
		case STATE_POPUP_END :
			// Unlike the clear banner, this one does not call setHidePopup itself.
			gameController.setState(GameController.STATE_RETRY);
			break;
		}
	}

	//---------------------------------------------------------
	public override void pressButtonRetry()
	{
		base.pressButtonRetry();
		// Time runs at normal speed again before the hide slide starts.
		Time.timeScale = 1.0f;
		setState(STATE_POPUP_END);
	}

	//---------------------------------------------------------
	public override void pressButtonOk()
	{
		base.pressButtonOk();
		Time.timeScale = 1.0f;
		setState(STATE_POPUP_END);
	}

	//---------------------------------------------------------
}
