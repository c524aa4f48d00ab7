/*
 * Slides an all-clear popup down into view and back up with iTween, and sends the player to the
 * main scene after OK. Awake treats the resting spot as hidden and a point two units lower as
 * shown. stateStart and stateEnd each snap to one end, toggle the background and tween to the
 * other end. moveComplete loads the main scene only when the closing move finishes and pressID
 * equals PRESS_OK.
 */
using UnityEngine;
using System.Collections;

public class PopupAllClearController : PopupController 
{
	private const string className = "PopupAllClearController";
	
	public GameObject popupBack;
	// Use this for initialization
	
	private void Awake()
	{
		trans = transform;
		
		hidePosit = trans.position;
		showPosit = hidePosit + new Vector3(0, -2, 0);
		
		
		popupBack.SetActiveRecursively(false);
		setState(STATE_INIT);
	}

	void LateUpdate ()
	{
		LateUpdatePopup();
	}
	
	public override void stateStart()
	{
		popupBack.SetActiveRecursively(true);
	
		trans.position = hidePosit;
		// The state goes in as a string because moveComplete gets it back as its only argument and
		// parses it to tell the opening move from the closing one.
		iTween.MoveTo(gameObject, iTween.Hash("position", showPosit, "easeType", "easeOutExpo", "time", 1.0f, "delay", 0, "oncompletetarget", gameObject, "onComplete", "moveComplete", "onCompleteParams", ""+state));
	}
	
	public override void stateEnd()
	{
		popupBack.SetActiveRecursively(false);

		trans.position = showPosit;
		iTween.MoveTo(gameObject, iTween.Hash("position", hidePosit, "easeType", "easeOutExpo", "time", 1.0f, "delay", 0, "oncompletetarget", gameObject, "onComplete", "moveComplete", "onCompleteParams", ""+state));
	}
	
	public override void moveComplete(string index) {
		
		Util.print(className, "moveComplete()"+index);
		int indexValue = int.Parse(index);
		switch(indexValue)
		{
		case STATE_SHOW:
			break;
		case STATE_END:
			if(pressID == PRESS_OK)
			{
				gotoMainScene();
			}
			break;
		}
	}
	
	
	public override void pressButtonOk()
	{
		GameObject.Find ("sound").GetComponent<GameSoundManager>().playEffect(Sound.BUTTON_OK);
		base.pressButtonOk();
		setState(STATE_END);
	}

	public void gotoMainScene()
	{
		StartCoroutine(startMain());
	}
	
	IEnumerator startMain()
    {
		yield return new WaitForSeconds(0.5f);
	
		Application.LoadLevelAsync("scene_main");

    }
	
}
