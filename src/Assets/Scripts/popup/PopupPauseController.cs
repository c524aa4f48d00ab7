/*
 * Pause popup that freezes the game while it is up. Once the show slide finishes, it sets the time
 * scale to 0. Restart and Exit play a click, record pressID, set the time scale back to 1 and
 * slide the popup away. When that slide ends, the popup reports itself hidden to the list
 * controller. For Exit, it also sends the game to the select scene.
 */
using UnityEngine;

public class PopupPauseController : PopupController
{
	const string className = "PopupPauseController";

	//---------------------------------------------------------
	void Awake()
	{
		popupID = PopupListController.POPUP_PAUSE;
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
			// Set only after the slide completes, so the slide itself is not frozen.
			Time.timeScale = 0.0f;
			break;
		case STATE_POPUP_END :
			// Runs for both buttons before any scene change.
			getPopupListController().setHidePopup(popupID);
			// Restart takes no step beyond the setHidePopup call above.
			if(pressID == PRESS_EXIT)
			{
				// If no object named Game exists, the popup only closes.
				GameObject gameObj = GameObject.Find("Game");
				if(gameObj != null)
				{
					GameController gameController = gameObj.GetComponent<GameController>();
					gameController.gotoSelectScene();
				}
			}
			break;
		}
	}

	//---------------------------------------------------------
	public override void pressButtonRestart()
	{
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		base.pressButtonRestart();
		// Time runs again before the hide slide starts, so the slide can move.
		Time.timeScale = 1.0f;
		setState(STATE_POPUP_END);
	}

	//---------------------------------------------------------
	public override void pressButtonExit()
	{
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		base.pressButtonExit();
		Time.timeScale = 1.0f;
		setState(STATE_POPUP_END);
	}

	//---------------------------------------------------------
}
