using UnityEngine;
using System.Collections;

// the party on "heros": Tommy (TS), his friends and the tree; the player's fire and move controls
public class HeroController : MonoBehaviour {

	private const string className = "HeroController";

	public const int HERO_NUM = 9;

	// each hero by its id: friends 0..6, TS 7, tree 8
	public CharHeroController[] heroList;
	// each hero's place in the party, moving with "heros"
	public GameObject[] heroPositList;

	private GameController gameController;
	private LevelController levelController;
	private CharTSController tsController;
	private Transform trans;
	private float moveLimitX;

	private bool loadingFlag = true;
	private int killMonsterNum;
	private bool pressFire;
	private float pressFireTime;
	private bool pressMove;
	private int stateMove = CharHeroController.STATE_IDLE;

	public int KillMonsterNum {
		get {return killMonsterNum;}
	}

	public bool PressFire {
		get {return pressFire;}
	}

	void Start () {
		trans = transform;
		gameController = GameObject.Find("Game").GetComponent<GameController>();
		levelController = GameObject.Find("level").GetComponent<LevelController>();
		tsController = (CharTSController)heroList[GameDataManager.HERO_TS];
		moveLimitX = GameObject.Find("rightPositHero").transform.position.x - tsController.charinfo.AttackRange;
	}

	void LateUpdate () {
		// every hero has started: the party is set up
		if (loadingFlag) {
			loadingFlag = false;
			gameController.loadingComplete();
		}
		if (gameController.getState() != GameController.STATE_ON) {
			return;
		}
		if (pressFire) {
			pressFireTime += Time.deltaTime;
		}
		stateMove = CharHeroController.STATE_IDLE;
		if (tsController.getState() == CharHeroController.STATE_STRUMBLUE) {
			stateMove = CharHeroController.STATE_STRUMBLUE;
		} else if (pressMove && tsController.checkAvaileMove() && tsController.Trans.position.x < moveLimitX) {
			stateMove = CharHeroController.STATE_MOVE_RIGHT;
			trans.position += tsController.charinfo.MoveSpeed * Time.deltaTime;
		}
	}

	// the friends and TS (El buffs TS too: its case 7; TS fires with the buff), without the tree
	public CharHeroController[] getHerosList() {
		CharHeroController[] list = new CharHeroController[GameDataManager.HERO_TS + 1];
		System.Array.Copy(heroList, list, list.Length);
		return list;
	}

	public CharHeroController[] getHerosListAll() {
		return heroList;
	}

	public Vector3 getHeroPosit(int heroID) {
		return heroPositList[heroID].transform.position;
	}

	public int getStateMove() {
		return stateMove;
	}

	public CharTSController getTSController() {
		return tsController;
	}

	public void stageClear() {
		pressFire = false;
		pressMove = false;
		for (int i = 0; i < heroList.Length; i++) {
			if (heroList[i].attackAvailable()) {
				heroList[i].setState(CharHeroController.STATE_IDLE);
			}
		}
	}

	public void heroRetryProcess() {
		pressFire = false;
		pressMove = false;
		for (int i = 0; i < heroList.Length; i++) {
			heroList[i].retryGame();
		}
	}

	public void usePotion() {
		for (int i = 0; i < heroList.Length; i++) {
			heroList[i].usePotion();
		}
	}

	public void addExpValue(long expValue) {
		killMonsterNum++;
		levelController.addExpValue(expValue);
	}

	// TS's attack or stumble has ended: he is ready for the next shot
	public void tommyFireComplete() {
		Util.print(className, "tommyFireComplete");
		tsController.AttackAniPauseFlag = false;
		tsController.setState(CharHeroController.STATE_IDLE);
	}

	//----------------------------------------------------
	// the player's controls
	//----------------------------------------------------
	public void pressButtonFire() {
		if (gameController.getState() != GameController.STATE_ON || pressFire) {
			return;
		}
		pressFire = true;
		pressFireTime = 0;
		if (tsController.getState() == CharHeroController.STATE_IDLE) {
			tsController.checkNpcTommy();
		}
	}

	public void releaseButtonFire() {
		if (!pressFire) {
			return;
		}
		pressFire = false;
		tsController.PressFireTimeDuration = pressFireTime;
		if (tsController.AttackAniPauseFlag) {
			tsController.attackAniRestart();
		}
	}

	public void pressButtonMove() {
		pressMove = true;
	}

	public void releaseButtonMove() {
		pressMove = false;
	}
}
