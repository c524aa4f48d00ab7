/*
 * End-of-stage results popup. On START, it gathers the kill count, word count, potion and magnet
 * costs, stage reward and play time from scene objects, plus total coins from GameDataManager. It
 * writes these to text meshes, picks the time-grade sprites, stores that grade for the stage and
 * slides 1.9 units down. OK plays a click and slides the popup out. When that slide ends, the
 * popup reports itself hidden. On OK, it then goes to the ending scene from stage 30 on, or to the
 * select scene otherwise, and records the stage as cleared.
 */
using UnityEngine;

public class PopupResultController : PopupController
{
	const string className = "PopupResultController";

	public tk2dTextMesh clearTime;
	public tk2dTextMesh killMonster;
	public tk2dTextMesh englishScore;
	public tk2dTextMesh potionCost;
	public tk2dTextMesh magnetCost;
	public tk2dTextMesh stageReward;
	public tk2dTextMesh totalCoin;

	public tk2dSprite timeTextSprite;
	public tk2dSprite multiSprite;

	/// <summary>
	/// Sprite names indexed by PlayTimeState, so that value must be 0, 1 or 2.
	/// </summary>
	private string[] timeTextName = new string[]{"good", "very good", "exellent"};
	private string[] multiName = new string[]{"flus_1", "flus_2", "flus_3"};

	private int playTimeState = 0;

	//---------------------------------------------------------
	void Awake()
	{
		popupID = PopupListController.POPUP_RESULT;

		this.transform.position = this.transform.parent.transform.position;
		StartPopup();

		// Overrides StartPopup's 2-unit drop with 1.9 units.
		showPosit = hidePosit + new Vector3(0, -1.9f, 0);
		setState(STATE_POPUP_INIT);
	}

	//---------------------------------------------------------
	void Start()
	{
	}

	//---------------------------------------------------------
	void LateUpdate()
	{
		LateUpdatePopup();
	}

	//---------------------------------------------------------
	public override void stateStart()
	{
		// Each lookup throws if the named object or its component is missing.
		killMonster.text = "" + GameObject.Find("heros").GetComponent<HeroController>().KillMonsterNum;
		killMonster.Commit();

		englishScore.text = "" + GameObject.Find("missionboard").GetComponent<MissionBoardController>().WordClearNum;
		englishScore.Commit();

		ScoreController infoDeskRight = GameObject.Find("infodeskright").GetComponent<ScoreController>();
		potionCost.text = "" + infoDeskRight.UsePotionCost;
		potionCost.Commit();

		magnetCost.text = "" + infoDeskRight.UseMagnetCost;
		magnetCost.Commit();

		stageReward.text = "" + infoDeskRight.StageReward;
		stageReward.Commit();

		totalCoin.text = "" + GameDataManager.getCoinScore();
		totalCoin.Commit();

		// Fractions of a second are dropped; e.g. 125.7 becomes 125, which shows as 2:05.
		int playTime = (int)infoDeskRight.GamePlayTime;
		int playTimeMin = playTime / 60;
		int playTimeSec = playTime % 60;

		timeTextSprite.SetSprite(timeTextName[infoDeskRight.PlayTimeState]);

		// The grade is saved for the current stage when the popup opens, not when OK is pressed.
		GameDataManager.setStageClearTime(GameDataManager.getStage(), infoDeskRight.PlayTimeState);
		multiSprite.SetSprite(multiName[infoDeskRight.PlayTimeState]);

		// Seconds are padded to two digits, e.g. 5 becomes "05".
		clearTime.text = "" + playTimeMin + ":" + playTimeSec.ToString("00");
		clearTime.Commit();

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
			break;
		case STATE_POPUP_END :
			// Runs before the scene switch, so the list controller and game state update first.
			getPopupListController().setHidePopup(popupID);
			if(pressID == PRESS_OK)
			{
				GameObject gameObj = GameObject.Find("Game");
				if(gameObj != null)
				{
					GameController gameController = gameObj.GetComponent<GameController>();
					// Stage 30 and above leads to the ending; lower stages return to the select
					// scene.
					if(GameDataManager.getStage() >= 30)
					{
						gameController.gotoEndingScene();
					}
					else
					{
						gameController.gotoSelectScene();
					}
					// Runs after either scene call, so the clear is recorded on both branches.
					GameDataManager.setClearStage(GameDataManager.getStage());
				}
			}
			break;
		}
		
	}

	//---------------------------------------------------------
	public override void pressButtonOk()
	{
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		base.pressButtonOk();
		setState(STATE_POPUP_END);
	}

	//---------------------------------------------------------
}
