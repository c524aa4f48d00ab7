/*
 * Runs the spelling mission for the current stage. It shows the word's picture and letter tiles,
 * checks each letter the player picks, and lights tiles in order until the word is spelled. Then a
 * hero card list slides in, and the chosen card either boosts a hero or adds coins before the next
 * word starts. Control passes between setState and moveComplete: setState starts a card-list show
 * or hide or an iTween slide, and the slides call moveComplete with the state as a string to pick
 * the next state. During play, LateUpdate picks automatically after three idle seconds.
 */
using UnityEngine;

public class MissionBoardController : MonoBehaviour {
	private const string className = "MissionBoardController";

	private const int STATE_STAGE_READY= 0;
	private const int STATE_SHOW_ALPHABET= 1;
	private const int STATE_HIDE_ALPHABET = 2;
	private const int STATE_SHOW_HERO= 3;
	private const int STATE_HIDE_HERO= 4;

	private const int HERO_STATE_WAIT = 9;
	private const int HERO_STATE_WAIT_BORN = 10;
	private const int HERO_STATE_DEAD = 11;

	private const int GAME_STATE_PLAY = 2;

	private Vector3 rotateSpeed = new Vector3(0f,180f,0f);
	private int state;

	public GameObject particle_mission_index;
	public GameObject particle_mission;

	public tk2dSpriteCollectionData[] categoryData;
	public tk2dSprite[] alphabetList;
	public tk2dSprite wordSprite;
	private WordInfo currentWord;

	private Transform listTrans;
	private int indexMission;
	private CAListController calistController;
	private CHListController chlistController;

	private string[] wordToAlphabetList;

	private Vector3 showPosit;
	private Vector3 hidePosit;

	private bool checkRight;

	private WordInfo[] wordList;
	private int indexWord;
	private GameSoundManager soundManager;

	private HeroController heroController;
	private CharHeroController[] heroList;
	private ScoreController scoreController;
	private ParticleManager particleManager;
	private GameController gameController;

	private int wordClearNum = 0;

	/// <summary>
	/// The number of words finished in this stage. Start resets it to 0.
	/// </summary>
	public int WordClearNum
	{
		set{wordClearNum = value;}
		get{return wordClearNum;}
	}

	// Use this for initialization
	void Start () {
		chapter = GameDataManager.getChapter();
		stage = GameDataManager.getStage();
		Util.print(className,":::::::::::::::::::::::chapter:"+chapter+":stage:"+stage);
		wordClearNum = 0;

		// Each named scene object must exist, because GetComponent is called directly on the
		// result of Find.
		heroController = GameObject.Find("heros").GetComponent<HeroController>();
		soundManager = GameObject.Find("sound").GetComponent<GameSoundManager>();
		particleManager = GameObject.Find("Game").GetComponent<ParticleManager>();
		gameController = GameObject.Find("Game").GetComponent<GameController>();

		listTrans = transform.FindChild("alphabelist");

		calistController = GameObject.Find("alphabetList").GetComponent<CAListController>();
		chlistController = GameObject.Find("characterList").GetComponent<CHListController>();

		scoreController = GameObject.Find("infodeskright").GetComponent<ScoreController>();

		// The show and hide points are wherever the letter list and character list sit at startup.
		// The hero card list later slides between these two points.
		showPosit = calistController.transform.position;
		hidePosit = chlistController.transform.position;

		// The stage list must hold at least one word, since index 0 is read straight away.
		setStageWordList(chapter, GameDataManager.getStage());
		setWordInfo(wordList[indexWord]);
	}

	public void setStageWordList(int chapter, int stage)
	{
		wordList = GameDataManager.getWordInfoList(chapter,stage);
		soundManager.setWordList(wordList );
		indexWord = 0;
	}

	public void setWordInfo(WordInfo word)
	{
		currentWord = word;
		// Categories are 1-based, so category 1 uses categoryData[0]. The word text itself is the
		// sprite name.
		wordSprite.SetSprite(categoryData[currentWord.Category-1], currentWord.Word);
		wordToAlphabetList = Util.getWordToAlphabetList(currentWord.Word.ToUpper());
		// Only the first Word.Length tiles are shown, in their "_off" form. Any remaining tiles
		// are hidden.
		for(int i =0; i < alphabetList.Length; i ++)
		{
			if(i < currentWord.Word.Length)
			{
				alphabetList[i].renderer.enabled = true;
				alphabetList[i].spriteId = alphabetList[i].GetSpriteIdByName(wordToAlphabetList[i]+"_off");
			}
			else
			{
				alphabetList[i].renderer.enabled = false;
			}
		}
		// Each new word starts again at its first letter.
		indexMission = 0;
		setAlphabetList(indexMission);
	}

	public void setAlphabetList(int index)
	{
		calistController.setAlphabet(wordToAlphabetList[index]);

		// The marker particle sits 0.15 above the expected letter's tile and 0.1 lower in z.
		particle_mission_index.transform.position = alphabetList[index].transform.position + new Vector3(0, 0.15f, -0.1f);
	}

	public void checkAlphabet(string alphabet)
	{

		// Right and wrong answers both reset the idle timer and hide the card list. Only the
		// result is stored here; the tile advances later in moveComplete.
		checkRight = alphabet.Equals( wordToAlphabetList[indexMission]);
		if(checkRight)
		{
			checkTime = 0;
			// The success effect is destroyed 0.8 seconds after it spawns.
			Destroy(Instantiate(particle_mission, alphabetList[indexMission].transform.position, particle_mission.transform.rotation), 0.8f);

			int index = GameDataManager.getAlphabetID( alphabet);
			soundManager.playSoundAlphabet(index);

		}
		else
		{
			checkTime = 0;
			soundManager.playEffect(1);
		}

		setState(STATE_HIDE_ALPHABET);

		Util.print(className,"checkAlphabet()");

	}

	private const float checkTimeMax = 3f;

	private const float checkTimeCardHeroMax = 3f;

	private float checkTime;
	private float checkTimeCardHero;

	private int chapter;
	private int stage;


	/// <summary>
	/// heroList is fetched on first use and then cached, and heroID must be a valid index into it.
	/// A hero in the wait or wait-born state is set to state 11. Any other hero gets the upgrade
	/// particle and grows once.
	/// </summary>
	public void setHeroMission(int heroID)
	{
		Util.print(className, "setHeroMission()" + heroID);
		if(heroController != null)
		{
			if(heroList == null)
			{
				heroList = heroController.getHerosList();
			}
			if(heroList[heroID].getState() == HERO_STATE_WAIT_BORN ||
			   heroList[heroID].getState() == HERO_STATE_WAIT)
			{
				heroList[heroID].setState(HERO_STATE_DEAD);
			}
			else
			{
				heroList[heroID].setParticleUpgrade(true);
				heroList[heroID].growupIncrease();
			}
		}
		soundManager.playEffect(2);
		soundManager.playEffect(3);

		setState(STATE_HIDE_HERO);
	}

	public void setHeroMission(int heroID, int multiplyID)
	{
		Util.print(className, "setHeroMission()" + heroID);
		if(heroController != null)
		{
			if(heroList == null)
			{
				heroList = heroController.getHerosList();
			}
			if(heroList[heroID].getState() == HERO_STATE_WAIT_BORN ||
			   heroList[heroID].getState() == HERO_STATE_WAIT)
			{
				heroList[heroID].setState(HERO_STATE_DEAD);
				// Maps multiplyID 0, 1, 2 and 3 to growth of 1, 2, 3 and 6. Other ids grow
				// nothing, but the state change and sounds still happen.
				switch(multiplyID)
				{
				case 0:
					heroList[heroID].growup(1, false);
					break;
				case 1:
					heroList[heroID].growup(2, false);
					break;
				case 2:
					heroList[heroID].growup(3, false);
					break;
				case 3:
					heroList[heroID].growup(6, false);
					break;
				}
			}
			else
			{
				heroList[heroID].setParticleUpgrade(true);
				switch(multiplyID)
				{
				case 0:
					heroList[heroID].growup(1, true);
					break;
				case 1:
					heroList[heroID].growup(2, true);
					break;
				case 2:
					heroList[heroID].growup(3, true);
					break;
				case 3:
					heroList[heroID].growup(6, true);
					break;
				default:
					break;
				}
			}
		}
		soundManager.playEffect(2);
		soundManager.playEffect(3);

		setState(STATE_HIDE_HERO);
	}

	public void setHeroMissionCoin(int heroID, int coinNum)
	{
		if(heroController != null)
		{
			if(heroList == null)
			{
				heroList = heroController.getHerosList();
			}
			// Coins are added only when a HeroController was found in Start.
			scoreController.addCoinScore(coinNum);
		}
		soundManager.playEffect(2);
		setState(STATE_HIDE_HERO);
	}



	// Update is called once per frame
	void Update () {

	}

	void LateUpdate()
	{
		if(particle_mission_index.active)
		{
			// The marker particle spins about y at 180 degrees per second.
			particle_mission_index.transform.Rotate(rotateSpeed * Time.deltaTime);
		}
		// While the game waits for a letter during play, three idle seconds make the letter list
		// pick on its own, and the timer starts over.
		if(state == STATE_STAGE_READY || state == STATE_SHOW_ALPHABET)
		{
			if( gameController.getState() == GAME_STATE_PLAY)
			{
				if(checkTime >= checkTimeMax)
				{
					checkTime = 0f;
					calistController.autoSelectSolutionNumber();
				}
				else
				{
					checkTime += Time.deltaTime;
				}
			}
		}
		// Does the same for hero cards. The timer is reset whenever SHOW_HERO begins.
		if(state == STATE_SHOW_HERO)
		{
			if( gameController.getState() == GAME_STATE_PLAY)
			{
				if(checkTimeCardHero >= checkTimeCardHeroMax)
				{
					checkTimeCardHero = 0f;
					chlistController.autoSelectCardHero();
				}
				else
				{
					checkTimeCardHero += Time.deltaTime;
				}
			}
		}
	}

	public int getState()
	{
		return state;
	}

	public void setState(int index)
	{
		state = index;
		switch(state)
		{
		case STATE_STAGE_READY:
			break;
		case STATE_SHOW_ALPHABET:
			calistController.setCardListShow();
			break;
		case STATE_HIDE_ALPHABET:
			calistController.setCardListHide();
			break;
		// Both lists snap to the hide point and the hero cards are prepared. The hero list then
		// slides to the show point over 0.5 s, and its completion calls moveComplete with "3".
		case STATE_SHOW_HERO:
			checkTimeCardHero = 0f;
			calistController.transform.position = hidePosit;
			chlistController.setHero();
			chlistController.transform.position = hidePosit;
			iTween.MoveTo(chlistController.gameObject, iTween.Hash("position", showPosit, "easeType", "easeOutExpo","time", 0.5f,"delay",0,"oncompletetarget",gameObject,"onComplete","moveComplete","onCompleteParams",""+state));
			break;
		case STATE_HIDE_HERO:
			// The reverse slide: both lists snap to the show point and the hero list slides out.
			// Its completion calls moveComplete with "4".
			calistController.transform.position = showPosit;
			chlistController.transform.position = showPosit;
			iTween.MoveTo(chlistController.gameObject, iTween.Hash("position", hidePosit, "easeType", "easeOutExpo","time", 0.5f,"delay",0,"oncompletetarget",gameObject,"onComplete","moveComplete","onCompleteParams",""+state));
			break;
		}
	}


	public void moveComplete(string index)
	{
		Util.print(className, "moveComplete()"+index);
		int id = int.Parse(index);
		switch(id)
		{
		case STATE_SHOW_ALPHABET:
			break;
		case STATE_HIDE_ALPHABET:
			// Only a right answer turns its tile on and advances, so a wrong answer offers the
			// same letter again. For a three-letter word, the third right answer sets indexMission
			// to 3, which clears the word.
			if(checkRight)
			{
				alphabetList[indexMission].spriteId = alphabetList[indexMission].GetSpriteIdByName(wordToAlphabetList[indexMission]);
				indexMission ++;
			}
			if(indexMission >= wordToAlphabetList.Length)
			{
				wordClearNum ++;
				soundManager.playSoundWord(indexWord);
				setState( MissionBoardController.STATE_SHOW_HERO);
			}
			else
			{
				setAlphabetList(indexMission);
				setState( MissionBoardController.STATE_SHOW_ALPHABET);
			}
			break;
		case STATE_SHOW_HERO:
			particle_mission_index.SetActiveRecursively(false);
			chlistController.transform.position = showPosit;
			break;
		case STATE_HIDE_HERO:
			particle_mission_index.SetActiveRecursively(true);
			// The word index wraps around: with 5 words, index 4 is followed by 0.
			indexWord = (indexWord+1)% wordList.Length;
			setWordInfo(wordList[indexWord]);
			setState( MissionBoardController.STATE_SHOW_ALPHABET);
			break;
		}
	}

}
