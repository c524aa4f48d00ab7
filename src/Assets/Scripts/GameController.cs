/*
 * Runs the game scene's top-level state machine and passes its changes on to the enemy, bullet,
 * particle and item managers. Awake makes sure a sound object exists and anchors the hero marker
 * objects to the screen edge, and Update enters STATE_LOADING on the first frame. Loading starts
 * each manager's own loading after one second; managers report through loadingComplete, and the
 * fifth report ends the loading popup. setState enters a state, and setStateComplete maps a
 * finished state to the next one.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {
	private const string className = "GameController";
	
	public const int STATE_NONE = -1;
	
	public const int STATE_LOADING = 0;
	public const int STATE_START = 1;
	public const int STATE_ON = 2;
	public const int STATE_PAUSE = 3;
	public const int STATE_CLEAR = 4;
	public const int STATE_OVER = 5;
	public const int STATE_RETRY = 6;
	public const int STATE_RESULT = 7;
	public const int STATE_TUTORIAL = 8;
	/// <summary>
	/// These are aliases, and setState handles them exactly like the states they equal.
	/// </summary>
	public const int STATE_PLAY = STATE_ON;
	public const int STATE_GAME = STATE_ON;
	public const int STATUE_GAME_SINGLE_READY = STATE_ON;
	public const int STATE_GAME_CLEAR = STATE_CLEAR;
	public const int STATUE_GAME_ENDING = STATE_OVER;
	
	private const int loadingNumMax = 5;

	private WordInfo[] wordList;

	private int loadingNum;

	private PopupListController popuplistController;

	private EnemyManager enemyManager;
	private BulletManager bulletManager;
	private ParticleManager particleManager;
	private ItemManager itemManager;
	
	private HeroController heroController;

	private float playTime = 0;
	/// <summary>
	/// Tutorial schedule per step: playTime must reach playTimeMax[step] before step
	/// statelist[step] is shown, and playFlag marks steps not yet shown. playTime is never reset,
	/// so the limits are cumulative.
	/// </summary>
	private float[] playTimeMax = {0.1f,10.0f,20.0f,30.0f};
	private bool[] playFlag = {true,true,true,true};
	private int[] statelist = {STATE_LOADING,STATE_ON,STATE_CLEAR,STATE_RETRY};
	private int step = 0;

	private bool tutorialFlag = false;
	private PopupTutorialController tutorialController;

	private int state = STATE_NONE;
	
	void Awake() {
		GameDataManager.setPlayScene ("scene_game");
		
		checkSound ();
		
		loadingNum = 0;

		popuplistController = GameObject.Find("popup").GetComponent<PopupListController>();
		
		Camera camera = Camera.mainCamera;
		
		GameObject centerHero = GameObject.Find("TS");
		GameObject leftHero = GameObject.Find("leftPositHero");
		GameObject rightHero = GameObject.Find("rightPositHero");
		
		// Screen point at 5% of the width, at a depth of minus the camera's z, which is the z = 0
		// plane for a camera on the negative z side.
		Vector3 leftEdgeWorld = camera.ScreenToWorldPoint (new Vector3 (Screen.width*0.05f, 0f, -camera.transform.position.z));
		
		float lHeroX = leftHero.transform.position.x-centerHero.transform.position.x;
		// Keeps each marker's offset from the center but re-anchors it: with the edge at -8,
		// center 0, left -1 and right 1, lHeroX is -1, the left marker goes to -9 and the right
		// one to 1 + 8 - 1 = 8.
		leftHero.transform.position = new Vector3 (leftEdgeWorld.x+(leftHero.transform.position.x-centerHero.transform.position.x), leftHero.transform.position.y, leftHero.transform.position.z);
		rightHero.transform.position = new Vector3 (rightHero.transform.position.x - leftEdgeWorld.x+lHeroX, rightHero.transform.position.y, rightHero.transform.position.z);

		heroController = GameObject.Find("heros").GetComponent<HeroController>();
		
	}

	// Use this for initialization
	void Start () {
		checkBgm (0);

		enemyManager = this.GetComponent<EnemyManager>();
		bulletManager = this.GetComponent<BulletManager>();
		particleManager = this.GetComponent<ParticleManager>();
		itemManager = this.GetComponent<ItemManager>();

		GameDataManager.getLevelInfoList (0);
		GameDataManager.getTommyInfo (0);
		GameDataManager.getNpcInfo (0);
		GameDataManager.getFriendInfo (0); 

		wordList = GameDataManager.getWordInfoList (1, 1);
		if (wordList != null) {
			for (var i = 0; i < wordList.Length; i ++) {
				Util.print (className, "wordList:::" + wordList [i].Chapter + ":" + wordList [i].Stage + ":" + wordList [i].WordNUM + ":" + wordList [i].Word);
			}
		}
	}

	void Update() {
		if (state == STATE_NONE) {
			setState (STATE_LOADING);
		}
		// playTime grows every frame while the tutorial is on, whatever the state. After the last
		// step the index stays at its last value, the tutorial is switched off in saved data and
		// no more steps run.
		if (tutorialFlag == true && playFlag[step] == true) {
			if (playTime < playTimeMax [step]) {
				playTime += Time.deltaTime;
			} else {
				playFlag[step] = false;
				if (tutorialController == null) {
					tutorialController = GameObject.Find ("popupTutorial").GetComponent<PopupTutorialController> ();
				}
				tutorialController.setStep(statelist[step]);
				setState (STATE_TUTORIAL);	
				step++;
				if (step >= playFlag.Length) {
					step = playFlag.Length-1;
					GameDataManager.setTutorial(GameDataManager.TUTORIAL_OFF);
					tutorialFlag = false;
				}
			}
		}
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (state == STATE_ON) {
				pressPopupPause();
			}
		}
	}

	public int getState() {
		return state;
	}
	
	/// <summary>
	/// The state is stored before its entry action runs, so getState already reports it during that
	/// action.
	/// </summary>
	public void setState(int indexState) {
		Util.print(className, "setState::"+indexState);
		
		state = indexState;
		switch(state) {
		case STATE_LOADING:
			popuplistController.setShowPopupID(PopupListController.POPUP_LOADING);
			StartCoroutine(completeLoading());
			break;
		case STATE_START:
			popuplistController.setShowPopupID(PopupListController.POPUP_START);
			break;
		case STATE_ON:
			enemyManager.setState(EnemyManager.STATE_ON);
			bulletManager.setState(BulletManager.STATE_ON);
			particleManager.setState(ParticleManager.STATE_ON);
			itemManager.setState(ItemManager.STATE_ON);
			break;
		case STATE_PAUSE:
			popuplistController.setShowPopupID(PopupListController.POPUP_PAUSE);
			break;
		// CLEAR and RESULT both clear NPCs and bullets and call the hero's stageClear; only CLEAR
		// also switches the music.
		case STATE_CLEAR:
			Util.print(className, "STATE_CLEAR::");
			GameObject.Find("bgm").GetComponent<BgmController>().setBgm(0);
			enemyManager.deleteNpcAll();
			bulletManager.deleteBulletAll();
			heroController.stageClear();
			popuplistController.setShowPopupID(PopupListController.POPUP_CLEAR);
			break;
		case STATE_OVER:
			popuplistController.setShowPopupID(PopupListController.POPUP_OVER);
			break;
		case STATE_RETRY:
			popuplistController.setShowPopupID(PopupListController.POPUP_RETRY);
			break;
		case STATE_RESULT:
			enemyManager.deleteNpcAll();
			bulletManager.deleteBulletAll();
			heroController.stageClear();
			popuplistController.setShowPopupID(PopupListController.POPUP_RESULT);
			break;
		case STATE_TUTORIAL:
			popuplistController.setShowPopupID(PopupListController.POPUP_TUTORIAL);
			break;
		}
	}

	/// <summary>
	/// The finished state is stored, then replaced where there is a next one: LOADING goes to
	/// START, START to ON, and PAUSE or TUTORIAL back to ON. The tutorial flag is read only when
	/// START finishes.
	/// </summary>
	public void setStateComplete(int indexState) {
		state = indexState;
		switch(state) {
		case STATE_LOADING:
			setState(STATE_START);
			break;
		case STATE_START:
			setState(STATE_ON);
			tutorialFlag = GameDataManager.getTutorial();
			if(tutorialFlag == true) {
				playTime = 0;
			}
			break;
		case STATE_ON:
			break;
		case STATE_PAUSE:
			setState(STATE_ON);
			break;
		case STATE_CLEAR:
			break;
		case STATE_OVER:
			break;
		case STATE_RETRY:
			break;
		case STATE_RESULT:
			break;
		case STATE_TUTORIAL:
			setState(STATE_ON);
			break;
		}
	}
	
	public void pressPopupPause() {
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		setState (STATE_PAUSE);
	}
	
	/// <summary>
	/// Each report also destroys any object named loading.
	/// </summary>
	public void loadingComplete() {
		deleteLoading ();

		loadingNum++;
		
		if (loadingNum >= loadingNumMax) {
			popuplistController.getPopupList()[PopupListController.POPUP_LOADING].setState(PopupController.STATE_POPUP_END);
		}
	}
	
	IEnumerator completeLoading () {
		yield return new WaitForSeconds(1.000f);

		enemyManager.setState(EnemyManager.STATE_LOADING);
		bulletManager.setState(BulletManager.STATE_LOADING);
		particleManager.setState(ParticleManager.STATE_LOADING);
		itemManager.setState(ItemManager.STATE_LOADING);
	}

	public void gotoSelectScene() {
		
		Application.LoadLevelAsync ("scene_stage");
	}
	
	public void gotoBuyScene() {
		StartCoroutine(startBuy());
	}
	
	IEnumerator startStage () {
		
		yield return new WaitForSeconds(0.500f);
		
		Application.LoadLevelAsync ("scene_stage");

	}
	
	IEnumerator startBuy () {
		
		yield return new WaitForSeconds(0.500f);
		
		Application.LoadLevelAsync ("scene_buy");

	}

	public void gotoEndingScene() {
		StartCoroutine(startEnding());
	}
	
	IEnumerator startEnding () {
		
		yield return new WaitForSeconds(0.500f);
		
		Application.LoadLevelAsync ("scene_ending");
		
	}

	/// <summary>
	/// The enemy manager keeps its earlier startTime, so waves continue from where the play clock
	/// stands.
	/// </summary>
	public void retryGame() {
		setState(STATE_ON);
		heroController.heroRetryProcess();
		
	}

	/// <summary>
	/// Reuses the object named bgm, or instantiates the resource and renames it so that later name
	/// lookups, such as the one in STATE_CLEAR, find it.
	/// </summary>
	public void checkBgm(int bgmID) {
		GameObject bgmObj = GameObject.Find ("bgm");
		if (bgmObj != null) {
			BgmController bm = bgmObj.GetComponent<BgmController>();
			bm.setBgm(bgmID);
		} else {
			bgmObj = (GameObject)Resources.Load("bgm");
			if(bgmObj != null) {
				GameObject bgmInstObj = (GameObject)Instantiate(bgmObj);
				if(bgmInstObj != null) {
					bgmInstObj.name = "bgm";

					BgmController bm = bgmInstObj.GetComponent<BgmController>();
					if(bm != null) {
						bm.setBgm(bgmID);
					} else {
						Util.print (className, "can't find bgmController");
					}
				} else {
					Util.print (className, "can't find obj");
				}
			} else {
				Util.print (className, "can't find bgmObj");
			}
		}
	}
	
	/// <summary>
	/// Same find-or-create rule for the sound object that pressPopupPause looks up by name.
	/// </summary>
	public void checkSound() {
		GameObject sound = GameObject.Find("sound");
		if(sound == null) {
			sound = (GameObject)Resources.Load("sound");
			if(sound != null) {
				GameObject soundObj = (GameObject)Instantiate(sound);
				if(soundObj != null) {
					soundObj.name = "sound";
				}
			}
		}
	}

	public void creatLoading() {
		GameObject sound = GameObject.Find("loading");
		if(sound == null) {
			sound = (GameObject)Resources.Load("loading");
			if(sound != null) {
				GameObject soundObj = (GameObject)Instantiate(sound);
				if(soundObj != null) {
					soundObj.name = "loading";
				} else {
					Util.print (className, "can't find obj");
				}
			} else {
				Util.print (className, "can't find bgmObj");
			}
		}
	}
	
	public void deleteLoading() {
		GameObject loadingObj = GameObject.Find ("loading");
		if (loadingObj != null) {
			GameObject.Destroy(loadingObj);
		}
	}
}
