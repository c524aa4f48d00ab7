/*
 * Shows the start popup as a short banner: it slides down into view, holds, then slides back out
 * and reports itself hidden to the popup list controller. When the show tween completes,
 * moveComplete requests STATE_HIDE. The hide tween starts after a 0.5 s delay, and when it
 * finishes it calls setHidePopup.
 */
using System;
using UnityEngine;

public class PopupStartController : PopupController {

	private const string className = "PopupStartController";
	
	// Use this for initialization
	void Awake () {
		popupID = Constant.POPUP_ID_START;
		
		transform.position = transform.parent.transform.position;
		StartPopup();
		
		// Computed from hidePosit after StartPopup returns, so the popup comes to rest 1.8 units
		// below its hidden spot.
		showPosit = hidePosit + new Vector3(0.0f,-1.8f,0.0f);
		setState(STATE_INIT);

		
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		LateUpdatePopup();
	}
	
	public override void stateStart()
	{
		trans.position = hidePosit;
		
		iTween.MoveTo(gameObject,iTween.Hash("position", showPosit, "easeType", "easeOutExpo", "time",1.0f,"delay", 0, "oncompletetarget", gameObject, "onComplete","moveComplete", "onCompleteParams",""+state));
		
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_SHOW_POPUP_START);
	}
	
	public override void stateEnd()
	{
		
		trans.position = showPosit;
		
		iTween.MoveTo(gameObject,iTween.Hash("position", hidePosit, "easeType", "easeOutExpo", "time",1.0f,"delay", 0.5f, "oncompletetarget", gameObject, "onComplete","moveComplete", "onCompleteParams",""+state));
	}
	
	public override void moveComplete(String index)
	{
		Util.print(className,"moveComplete()"+index);
		
		int i = int.Parse(index);
		switch (i) {
		case STATE_SHOW:
			setState(STATE_HIDE);
			break;
		case STATE_HIDE:
			getPopupListController().setHidePopup(popupID);
			break;
		}
	}
}
