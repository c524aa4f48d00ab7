/*
 * Confirmation popup that either closes or sends the player to the buy scene. Awake hides the
 * backdrop, sets positions through StartPopup and enters INIT. START shows the backdrop and slides
 * the popup down, and END hides the backdrop and slides the popup back. Both buttons play a click,
 * record pressID through the base handler and enter END. Only when the return slide finishes with
 * pressID set to GOTOBUY does it look up the stage UI and call its buy-scene method.
 */
using UnityEngine;

public class PopupGobuyController : PopupController
{
	const string className = "PopupGobuyController";
	/// <summary>
	/// Alias for START, for callers that open this popup with setState(SHOP).
	/// </summary>
	public const int SHOP = STATE_POPUP_START;

	public GameObject popupBack;

	//---------------------------------------------------------
	void Awake()
	{
		// The backdrop starts hidden and is shown only while the popup is up.
		popupBack.SetActiveRecursively(false);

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
		popupBack.SetActiveRecursively(true);
		trans.position = hidePosit;
		iTween.MoveTo( gameObject, iTween.Hash( "position", showPosit, "easeType", "easeOutExpo", "time", 1.0f, "delay", 0, "oncompletetarget", gameObject, "onComplete", "moveComplete", "onCompleteParams", "" + state ) );
	}

	//---------------------------------------------------------
	public override void stateEnd()
	{
		// The backdrop goes away as the hide slide starts, not when it ends.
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
		case STATE_POPUP_END :
			// PRESS_CANCEL falls through here, so Cancel only closes the popup.
			if(pressID == PRESS_GOTOBUY)
			{
				// If no object named UI_STAGE exists, the popup just closes.
				GameObject gameObj = GameObject.Find("UI_STAGE");
				if(gameObj != null)
				{
					StageUIController stageUIController = gameObj.GetComponent<StageUIController>();
					stageUIController.gotoBuyScene();
				}
			}
			break;
		}
	}

	//---------------------------------------------------------
	public override void pressButtonCancel()
	{
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		// Records PRESS_CANCEL, so the END completion skips the buy-scene jump.
		base.pressButtonCancel();
		setState(STATE_POPUP_END);
	}

	//---------------------------------------------------------
	public override void pressButtonGobuy()
	{
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		// Records PRESS_GOTOBUY, which the END completion checks once the popup is out of view.
		base.pressButtonGobuy();
		setState(STATE_POPUP_END);
	}
	//---------------------------------------------------------

}
