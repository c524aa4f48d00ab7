/*
 * Drives one stage button in the stage list. Awake colors its texts by chapter. setStageNum then
 * decides whether the button is open and which rating sprite it shows. pressButton lets only one
 * open button through at a time, using the flag on the shared StageListController. After a
 * one-second delay it stores the chosen stage and moves the stage UI to its event state.
 */
using UnityEngine;
using System.Collections;

public class StageButtonController : MonoBehaviour {
	
	private const string className = "StageButtonController";
	
	private int stageNum;
	/// <summary>
	/// -1 means the cleared count has not been read yet. setStageNum reads it once from
	/// GameDataManager and keeps it for every later call.
	/// </summary>
	private int clearStageNum = -1;
	
	private tk2dTextMesh stageTxt;
	private tk2dTextMesh txt;
	
	private string[] goodName = new string[]{ "good", "very good", "exellent" };
	
	private Color32[] textColor = new Color32[]{
		new Color32(99, 255, 137, 255),
		new Color32(255, 97, 1, 255),
		new Color32(138, 88, 252, 255),
	};
	
	private StageUIController uiConroller;
	
	private tk2dSprite rockSprite;
	private tk2dSprite buttonSprite;
	private tk2dSprite goodSprite;
	
	private void Awake(){
		stageTxt = transform.FindChild("numtxt").GetComponent<tk2dTextMesh>();
		txt = transform.FindChild("stagetxt").GetComponent<tk2dTextMesh>();
		goodSprite = transform.FindChild("good").GetComponent<tk2dSprite>();
		
		int _chNum = GameDataManager.getChapter();
		// The chapter is counted from 1, so chapter 2 takes textColor[1]. Only chapters 1 to 3
		// have a color.
		stageTxt.color = textColor[_chNum-1];
		stageTxt.Commit();
		
		txt.color = textColor[_chNum-1];
		txt.Commit();
		
		buttonSprite = transform.FindChild("ButtonSprite").GetComponent<tk2dSprite>();
		
	}
	
	private GameSoundManager soundManager;
	void Start () {
		soundManager = GameObject.Find("sound").GetComponent<GameSoundManager>();
		
		uiConroller = GameObject.Find("UI_STAGE").GetComponent<StageUIController>();
		
		getStageListController();
	}
	
	private StageListController stageListController;
	
	/// <summary>
	/// The list controller is looked up only when needed. pressButton also calls this, so it has
	/// the controller even if Start has not run yet.
	/// </summary>
	public void getStageListController(){
		if(stageListController == null){
			stageListController = GameObject.Find("Content").GetComponent<StageListController>();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void setStageNum(int num){
		stageNum = num;
		
		if(stageTxt != null){
			stageTxt.text = stageNum.ToString();
			stageTxt.Commit();
		}
		
		if(rockSprite == null){
			rockSprite = transform.FindChild("rock").GetComponent<tk2dSprite>();
		}
		
		if(clearStageNum < 0){
			clearStageNum = GameDataManager.getClearStage();
		}
		
		// A stage is open up to one past the last cleared stage. Example: with 4 cleared, stages 1
		// to 5 lose the rock, and stages 1 to 4 also show the good sprite.
		if(clearStageNum + 1 >= stageNum){
			rockSprite.gameObject.SetActiveRecursively(false);
		}
		
		if(clearStageNum >= stageNum ){
			goodSprite.renderer.enabled = true;
			// The value from getStageClearTime is used directly as an index into goodName, so it
			// must be 0, 1 or 2.
			goodSprite.SetSprite(goodName[GameDataManager.getStageClearTime(stageNum)]);
		}else{
			goodSprite.renderer.enabled = false;
		}
		
	}
	
	public void pressButton(){
		Util.print(className, "pressButton()");

		getStageListController();
		
		// Same open test as in setStageNum. The first press sets the shared SelectStageFlag, and
		// later presses on any button return early. Nothing here clears the flag again.
		if(clearStageNum + 1 >= stageNum){
		
			if(stageListController.SelectStageFlag){
				return;
			}
	
			stageListController.SelectStageFlag = true;
			
			soundManager.playEffect(GameSoundManager.tapTray);
			
			buttonSprite.SetSprite("door_on");
			
			StartCoroutine(startButton());
		}else{
			Util.print(className, "this stage is rocked");
		}
	}
	
	IEnumerator startButton()
	{
		// The one-second wait comes before the stage is stored and the UI state changes.
		yield return new WaitForSeconds(1);
		
		GameDataManager.setStage(stageNum);
		uiConroller.setState(StageUIController.STATE_EVENT);
	}
}
