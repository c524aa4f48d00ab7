/*
 * Offers to continue after game over for a coin cost. START writes the current retry cost and
 * slides the popup in, and once it is in place time freezes. Cancel restores time and slides the
 * popup out, and then the game goes to the select scene. Retry does the same only if the player
 * can pay: it deducts the cost first and then calls retryGame. In both cases, the popup reports
 * itself hidden before the scene or game call.
 */
using UnityEngine;

public class PopupRetryController : PopupController
{
	const string className = "PopupRetryController";

	public tk2dTextMesh costtxt;

	//---------------------------------------------------------
	void Awake()
	{
		popupID = PopupListController.POPUP_RETRY;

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
		// The cost is read again at each show, so a changed cost appears the next time.
		costtxt.text = ""+GameDataManager.getRetryCost();
		costtxt.Commit();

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
			// Time is frozen only after the slide finishes.
			Time.timeScale = 0.0f;
			break;
		case STATE_POPUP_END :
			// Runs for every close, before the button-specific step.
			getPopupListController().setHidePopup(popupID);
			if(pressID == PRESS_CANCEL)
			{
				GameObject gameObj = GameObject.Find("Game");
				if(gameObj != null)
				{
					GameController gameController = gameObj.GetComponent<GameController>();
					gameController.gotoSelectScene();
				}
			}
			else if(pressID == PRESS_RETRY)
			{
				GameObject gameObj = GameObject.Find("Game");
				if(gameObj != null)
				{
					GameController gameController = gameObj.GetComponent<GameController>();
					gameController.retryGame();
				}
			}
			break;
		}
	}

	//---------------------------------------------------------
	public override void pressButtonCancel()
	{
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		base.pressButtonCancel();
		// Time runs again before the hide slide starts.
		Time.timeScale = 1.0f;
		setState(STATE_POPUP_END);
	}

	//---------------------------------------------------------
	public override void pressButtonRetry()
	{
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);

		int hasCoin = GameDataManager.getCoinScore();
		int decrease = GameDataManager.getRetryCost();
		// With 100 coins and a cost of 30, the stored coins become 70 and the on-screen score
		// drops by 30. With 20 coins, nothing happens, and the popup stays open with time frozen.
		if(hasCoin >= decrease)
		{
			GameDataManager.setCoinScore(hasCoin-decrease);
			// Keeps the in-game coin display in step with the saved value.
			GameObject.Find("infodeskright").GetComponent<ScoreController>().addCoinScore(-decrease);
			// PRESS_RETRY is recorded only after a successful payment, so the END completion calls
			// retryGame only when the cost was paid.
			base.pressButtonRetry();
			Time.timeScale = 1.0f;
			setState(STATE_POPUP_END);
		}
	}

	//---------------------------------------------------------

}
