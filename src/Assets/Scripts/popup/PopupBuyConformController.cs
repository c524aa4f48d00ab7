/*
 * Drops a confirmation popup in from two units above its resting spot and sends it back up when
 * either button is pressed. Each move clears moveCompleteFlag, snaps to one end and tweens for one
 * second, tagging the tween with the current state. moveComplete sets the flag again and, when the
 * finished tween carries STATE_SHOW, moves the popup to STATE_START.
 */
using UnityEngine;

public class PopupBuyConformController : PopupController 
{
	private const string className = "PopupBuyConformController";
	
	// Use this for initialization
	
	private void Awake()
	{
		trans = transform;
		
		showPosit = trans.position;
		hidePosit = showPosit + new Vector3(0, 2, 0);
		
		
		setState(STATE_INIT);
	}

	void LateUpdate ()
	{
		LateUpdatePopup();
	}
	
	public override void stateInit()
	{
		trans.position = hidePosit;
	}

	public override void stateStart()
	{
		moveCompleteFlag = false;
		
		trans.position = hidePosit;
		iTween.MoveTo(gameObject, iTween.Hash("position", showPosit, "easeType", "easeOutExpo", "time", 1.0f, "delay", 0, "oncompletetarget", gameObject, "onComplete", "moveComplete", "onCompleteParams", ""+state));
	}
	
	public override void stateEnd()
	{
		moveCompleteFlag = false;
			
		trans.position = showPosit;
		iTween.MoveTo(gameObject, iTween.Hash("position", hidePosit, "easeType", "easeOutExpo", "time", 1.0f, "delay", 0, "oncompletetarget", gameObject, "onComplete", "moveComplete", "onCompleteParams", ""+state));
	}
	
	public override void moveComplete(string index) {
		moveCompleteFlag = true;
		Util.print(className, "moveComplete()"+index);
		int indexValue = int.Parse(index);
		switch(indexValue)
		{
		case STATE_SHOW:
			setState(STATE_START);
			break;
		case STATE_END:
			break;
		}
	}
	
	
	public override void pressButtonOk()
	{
		GameObject.Find ("sound").GetComponent<GameSoundManager>().playEffect(Sound.BUTTON_OK);
		base.pressButtonOk();
		
		setState(STATE_END);
	}
	
	public override void pressButtonCancel()
	{
		// Cancel plays the same BUTTON_OK effect as OK and also closes the popup through
		// STATE_END.
		GameObject.Find ("sound").GetComponent<GameSoundManager>().playEffect(Sound.BUTTON_OK);
		
		base.pressButtonCancel();
		
		setState(STATE_END);
	}
	
}
