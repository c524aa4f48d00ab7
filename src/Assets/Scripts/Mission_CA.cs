/*
 * One alphabet card on the mission board. Start looks up the UI camera, mission board and card
 * list by object name, and setInfo fills the card and arms it for one pick. Each frame, touches
 * that begin and left clicks (on non-mobile platforms) are raycast, and a hit on this card reports
 * its letter to the mission board. rotateCard flips the card with an iTween half turn, and
 * moveComplete snaps the final angle and tells the list controller that this card has finished.
 */
using UnityEngine;

public class CAController : MonoBehaviour {
	private const string className = "CAController";
		
	public const int STATE_SHOW = 0;
	public const int STATE_HIDE = 1;
	public const int STATE_ROTATE_SHOW = 2;
	public const int STATE_ROTATE_HIDE = 3;
	
	private int state;
	
	public tk2dSprite alphabetSprite;
	
	private CardAlphabet alphabet;
	
	MissionBoardController mbController;
	RaycastHit hit;
	Camera camera;
	/// <summary>
	/// One-shot guard: setInfo sets it, and the first accepted pick clears it so a card reports at
	/// most once per setInfo.
	/// </summary>
	bool flag;
	
	GameSoundManager soundManager;
	
	CAListController caListController;
	
	// Use this for initialization
	void Start () {
		camera = GameObject.Find("UI_Camera").camera;
		soundManager = GameObject.Find("Game").GetComponent<GameSoundManager>();
		mbController = GameObject.Find("missionboard").GetComponent<MissionBoardController>();
		caListController = GameObject.Find("alphabetList").GetComponent<CAListController>();
	}
	
	public void setInfo(CardAlphabet card){
		alphabet = card;
		alphabetSprite.spriteId = alphabetSprite.GetSpriteIdByName(alphabet.CardName);
		flag = true;
	}
	
	public void setAlphabet(string alphabetName){
	}
	
	// Update is called once per frame
	void Update () {
		//for mouse & touch input event
		if(Input.touchCount>0){
			foreach(Touch touch in Input.touches){
				Ray ray = camera.ScreenPointToRay(touch.position);
		        // Rays only reach 100 units, and only the first collider hit is tested.
		        if (Physics.Raycast(ray, out hit, 100)){ 
		        	if(touch.phase==TouchPhase.Began){
						checkHit(hit);
					}else if(touch.phase==TouchPhase.Moved){
					}else if(touch.phase==TouchPhase.Ended){
					}
				}else{	//raycast fail
				}
		    }
		}
		
		// Mouse input is read only off iOS and Android, so a tap there is not handled twice.
		if(Application.platform!=RuntimePlatform.IPhonePlayer && Application.platform!=RuntimePlatform.Android){
			if (Input.GetMouseButtonDown(0)){
				if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, 100)){ 
					checkHit(hit);
				}
		    }
		}
	}
	
	void checkHit(RaycastHit hit){
		// Every card runs this Update and gets the same hit, so the transform comparison makes
		// only the card actually touched respond.
		if(hit.collider.tag.Equals("alphabet_card") && hit.collider.gameObject.transform == gameObject.transform){
			if(flag){
				if(state == STATE_SHOW){
					flag = false;
					mbController.checkAlphabet( alphabet.CardName );
					// The focus marker is hidden on a manual pick. The public overload below
					// leaves it alone because autoSelectSolutionNumber hides it first.
					caListController.setSolutionFocus( false );
				}	
			}
		}
	}
	
	public void checkHit(){
		if(flag){
			if(state == STATE_SHOW){
				flag = false;
				mbController.checkAlphabet( alphabet.CardName );
			}	
		}
	}
	
	public void rotateCard(int indexState, float delay){
		setState(indexState);
		// The state is passed as a string through onCompleteParams so moveComplete knows which
		// rotation ended; y 0.5 is half a turn.
		iTween.RotateBy( gameObject, iTween.Hash("y", 0.5f,"easeType","easeOutExpo","time",0.5f, "delay", delay,"onComplete", "moveComplete", "onCompleteParams", "" +state));	//animation Complete Event
	}
	
	public void setState(int index){
		state = index;
		switch(state){
			case STATE_SHOW:
			break;
			
			case STATE_HIDE:
			break;
			
			case STATE_ROTATE_SHOW:
			break;
			
			case STATE_ROTATE_HIDE:
			break;
		}
	}
	
	/// <summary>
	/// Callback from iTween. The rotate states pin the angle to exactly 0 or 180 degrees so eased
	/// rotation cannot leave drift, then count the card toward the list's completion.
	/// </summary>
	public void moveComplete(string index){
		Util.print(className , "moveComplete()"+index);
		int indexState = int.Parse(index);
		
		switch(indexState){
			case STATE_SHOW:
			break;
			case STATE_HIDE:
			break;
			
			case STATE_ROTATE_SHOW:
				gameObject.transform.eulerAngles = new Vector3(0,0,0);
				caListController.cardListShowComplete();
			break;
			case STATE_ROTATE_HIDE:
				gameObject.transform.eulerAngles = new Vector3(0,180,0);
				caListController.cardListHideComplete();
			break;
		}
	}
}
