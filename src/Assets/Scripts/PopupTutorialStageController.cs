/*
 * Runs a two-step tutorial popup that pauses time while it is shown. Start caches and disables a
 * step controller for each stepList entry, setStep enables only the chosen one, and an OK press on
 * step 0 moves to step 1. Pressing OK on step 1 restores Time.timeScale to 1, hides the popup and
 * records the stage tutorial as off in GameDataManager.
 */
using System;
using UnityEngine;

public class PopupTutorialStageController : PopupController {

	private const string className = "PopupTutorialStageController";
	public GameObject[] stepList;
	private TutorialStepContoller[] stepControllers;
	private int step = STEP_NONE;
	private const int STEP_NONE = -1;
	
	// Use this for initialization
	void Awake () {
		popupID = Constant.POPUP_ID_TUTORIAL;
		
		StartPopup();
		setState(STATE_INIT);

	}
	
	void Start () 
	{
		stepControllers = new TutorialStepContoller[stepList.Length];
		for(int i = 0 ;i < stepControllers.Length;i++)
		{
			stepControllers[i] = stepList[i].GetComponent<TutorialStepContoller>();
			stepControllers[i].diableStep();
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		LateUpdatePopup();
	}
	
	public override void stateStart()
	{
		trans.position = showPosit;
		
		Time.timeScale = 0;
	}
	
	public override void stateEnd()
	{
		
		trans.position = hidePosit;
		
	}
	
	public override void moveComplete(String index)
	{
		Util.print(className,"moveComplete()"+index);
		
		int i = int.Parse(index);
		switch (i) {
		case STATE_SHOW:
			Time.timeScale = 0;
			break;
		case STATE_HIDE:
			break;
		}
	}
	public override void pressButtonOk()
	{
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		if(step == 1)
		{
			base.pressButtonOk();
			Time.timeScale = 1.0f;
			setState(STATE_HIDE);
			GameDataManager.setTutorialStage(GameDataManager.TUTORIAL_OFF);
		}else{
			setStep(step + 1);			
		}
	}
	
	/// <summary>
	/// Any index outside stepList, such as STEP_NONE (-1), leaves every step disabled.
	/// </summary>
	public void setStep(int indexStep){
		step = indexStep;
		for(int i = 0;i < stepControllers.Length;i++){
			if(i == step){
				stepControllers[i].enableStep();
			}else{
				stepControllers[i].diableStep();
			}
		}
	}
}
