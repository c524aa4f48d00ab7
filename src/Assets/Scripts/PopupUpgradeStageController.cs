/*
 * Handles the popup, opened from the ending scene before chapter 3, that moves the game to its
 * next chapter and then returns to the main scene. Awake takes the scene position as the hidden
 * spot and sets the shown spot 2 units lower, with the backdrop off. OK moves chapter 1 to 2, or 2
 * to 3, resetting cleared stages and clear times; chapter 3 is left as it is. Both OK and Cancel
 * slide the popup out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupUpgradeStageController : PopupController {

	private const string className = "PopupUpgradeStageController";
	
	public GameObject popupBack;
	// Use this for initialization
	void Awake () {
		
		trans = transform;
		hidePosit = trans.position;
		showPosit = hidePosit + new Vector3(0.0f,-2.0f,0.0f);
		popupBack.SetActiveRecursively(false);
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
			if(pressID == PRESS_OK){
				
				// On OK, the ending scene's eyes start fading in during the wait before the scene
				// change.
				GameObject.Find("bg").GetComponent<EndingController>().EyeFlag = true;
				gotoMainScene();
			}else if(pressID == PRESS_CANCEL){
				gotoMainScene();
			}
			break;
		}
	}
	
	
	public override void pressButtonOk()
	{
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		base.pressButtonOk();	
		
		int chapter = GameDataManager.getChapter();
		switch(chapter){
			case Constant.GAME_CHAPTER_1:
				GameDataManager.setChapter(Constant.GAME_CHAPTER_2);
				GameDataManager.initClearStage();
				GameDataManager.setStageClearTimeInit();
				break;
			case Constant.GAME_CHAPTER_2:
				GameDataManager.setChapter(Constant.GAME_CHAPTER_3);
				GameDataManager.initClearStage();
				GameDataManager.setStageClearTimeInit();
				break;
			case Constant.GAME_CHAPTER_3:
				break;
		}	
		setState(STATE_HIDE);
		
	}
	public override void pressButtonCancel()
	{
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		base.pressButtonCancel();	
		setState(STATE_HIDE);
	}
	
	public void gotoMainScene(){
		StartCoroutine(startMain());
	}
	
	/// <summary>
	/// Loads scene_main asynchronously 2 seconds after the hide slide ends, which leaves time for
	/// the eye fade.
	/// </summary>
	IEnumerator startMain(){
		yield return new WaitForSeconds(2.0f);
		Application.LoadLevelAsync("scene_main");
	}
}
