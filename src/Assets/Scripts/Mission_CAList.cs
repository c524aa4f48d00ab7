/*
 * Runs a row of alphabet cards. setAlphabet puts the requested letter on a randomly chosen
 * solution card and decoy letters on the others. The show and hide methods rotate five cards with
 * staggered delays and count their completion callbacks, notifying the mission board once all five
 * report back. A focus object marks the solution card.
 */
using UnityEngine;

public class CAListController : MonoBehaviour {
	private const string className = "CAListController";
	
	public CAController[] caList;
	
	public tk2dSprite alphabetSprite;
	
	public GameObject focus;
	
	private CardAlphabet alphabet;
	
	private WordInfo currentWord;
	
	/// <summary>
	/// Shared by both show and hide, and reset at the start of each. It reaches 5 when every card's
	/// rotation has called back.
	/// </summary>
	private int cardListHideCount;
	
	MissionBoardController missionController;
	
	GameSoundManager soundManager;
	
	private int solutionNumber;
	
	public int SolutionNumber{
		get{return solutionNumber;}
		set{solutionNumber = value;}
	}
	
	// Use this for initialization
	void Start () {
		soundManager = GameObject.Find("sound").GetComponent<GameSoundManager>();
		missionController = GameObject.Find("missionboard").GetComponent<MissionBoardController>();
	}
	
	public void setWordInfo(WordInfo word){
		currentWord = word;
		if(alphabet != null)
			alphabetSprite.spriteId = alphabetSprite.GetSpriteIdByName(alphabet.CardName);
	}
	
	public void setInfo(CardAlphabet card){
		alphabet = card;
		alphabetSprite.spriteId = alphabetSprite.GetSpriteIdByName(alphabet.CardName);
	}
	
	public void setAlphabet(string alphabet){
		int alpahbetID = GameDataManager.getAlphabetID(alphabet);
	
		int[] nums = new int[5];
		
		// A negative ID from GameDataManager leaves all cards unchanged.
		if(alpahbetID >=0 ){
			//random solution card
			int solutionId = Random.Range(0, caList.Length);
			solutionNumber = solutionId;
			setSolutionFocus(true);
			for(int i=0; i<caList.Length; i++){
				if(i == solutionId){
					caList[i].setInfo(new CardAlphabet(alpahbetID));
					nums[i] = alpahbetID;
				}else{
					// Each decoy draws from its own five-ID window after the solution ID.
					// Random.Range with ints excludes max, so for solution ID 3 and i=2 the draw
					// is 14 to 18, and the result then wraps modulo ALPHABET_NUM.
					int id = alpahbetID + 1 + (i * 5);
					int max = id + 5;
					int nextAlpahbetID = Random.Range(id, max);
					nextAlpahbetID %= GameDataManager.ALPHABET_NUM;
					caList[i].setInfo(new CardAlphabet(nextAlpahbetID));
				}		
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Focus is hidden here because the public checkHit does not hide it.
	/// </summary>
	public void autoSelectSolutionNumber(){
		setSolutionFocus(false);
		caList[solutionNumber].checkHit();
	}
	
	public CAController[] getCAList(){
		return caList;
	}
	
	public void setCardListHide(){
		soundManager.playEffect(13);
		cardListHideCount = 0;
		// Card i starts i*0.03 seconds late, giving a ripple. The loop assumes caList holds at
		// least five cards.
		for(int i=0; i<5; i++){
			caList[i].rotateCard(CAController.STATE_ROTATE_HIDE, i*0.03f);
		}
	}
	
	public void cardListHideComplete(){
		 cardListHideCount ++;
		 
		// Passes the mission board its own current state as a string, so the board sees the same
		// state it was in.
		if(cardListHideCount>=5){
			missionController.moveComplete(missionController.getState()+"");
		}
	}
	
	public void setCardListShow(){
		soundManager.playEffect(13);
		cardListHideCount = 0;
		for(int i=0; i<5; i++){
			caList[i].rotateCard(CAController.STATE_ROTATE_SHOW, i*0.03f);
		}
	}
	
	public void cardListShowComplete(){
		cardListHideCount ++;
		
		if(cardListHideCount>=5){
			missionController.moveComplete(missionController.getState()+"");
			
			// Cards return to STATE_SHOW only after all five have turned, so none accepts a pick
			// mid-rotation.
			for(int i=0; i<5; i++){
				caList[i].setState(CAController.STATE_SHOW);
			}
		}
	}
	
	public void setSolutionFocus(bool flag){
		// Moves the marker over the solution card and keeps the marker's own z, so its draw depth
		// does not change.
		focus.transform.position = new Vector3(caList[solutionNumber].transform.position.x,caList[solutionNumber].transform.position.y , focus.transform.position.z);
		if(flag){
			focus.SetActiveRecursively(true);
		}else{
			focus.SetActiveRecursively(false);
		}
	}
}
