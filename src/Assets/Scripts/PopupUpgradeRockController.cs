/*
 * Slides a popup between its hidden and shown positions with iTween and switches a backdrop object
 * along with it. The backdrop turns on when the slide in starts and off as soon as the slide out
 * begins. Pressing OK only hides the popup.
 */
using System;
using UnityEngine;

public class PopupUpgradeRockController : PopupController {

	private const string className = "PopupUpgradeRockController";
	
	public GameObject popupBack;
	// Use this for initialization
	void Awake () {
		popupBack.SetActiveRecursively(true);
		
		StartPopup();
		setState(STATE_INIT);

	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		LateUpdatePopup();
	}
	
	public override void stateStart()
	{
		popupBack.SetActiveRecursively(true);
		
		trans.position = hidePosit;
		iTween.MoveTo(gameObject,iTween.Hash("position", showPosit, "easeType", "easeOutExpo", "time",1.0f,"delay", 0, "oncompletetarget", gameObject, "onComplete","moveComplete", "onCompleteParams",""+state));
	}
	
	public override void stateEnd()
	{
		// Turning the backdrop off first means it is gone for the whole slide out, not only after
		// it ends.
		popupBack.SetActiveRecursively(false);
		
		trans.position = showPosit;
		
		iTween.MoveTo(gameObject,iTween.Hash("position", hidePosit, "easeType", "easeOutExpo", "time",1.0f,"delay", 0, "oncompletetarget", gameObject, "onComplete","moveComplete", "onCompleteParams",""+state));
	}
	
	public override void moveComplete(String index)
	{
		Util.print(className,"moveComplete()"+index);
		
		int i = int.Parse(index);
		switch (i) {
		case STATE_SHOW:
			break;
		case STATE_HIDE:
			break;
		}
	}
	public override void pressButtonOk()
	{
		base.pressButtonOk();
		setState(STATE_HIDE);
	}
	
}
