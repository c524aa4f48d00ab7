/*
 * One hero card on the mission board. setHero shows the hero sprite and one star per grow-up
 * level. A hero below grow-up 5 gets a randomly weighted multiplier badge, and a hero at 5 or
 * above shows a coin reward from the level controller instead. Touches and clicks are raycast as
 * on the alphabet cards. The first hit on this card sends either the multiplier or the coin amount
 * to the mission board.
 */
using UnityEngine;

public class CHController : MonoBehaviour {
	private const string className = "CHController";
	
	/// <summary>
	/// Cumulative cut-offs on a 0 to 99 roll: below 50 gives multiplier 0, below 80 gives 1, below
	/// 98 gives 2, and the rest give 3.
	/// </summary>
	private const int MULTI_VALUE1 = 50;
	private const int MULTI_VALUE2 = 80;
	private const int MULTI_VALUE3 = 98;
	
	private int multiplyID;
	
	public tk2dSprite heroSprite;
	
	public tk2dSprite[] starList;
	public tk2dSprite multiply;
	
	private CardCharacter hero;
	
	public GameObject coinObj;
	public tk2dTextMesh coinTxt;
	private int coinNum;
	
	MissionBoardController mbController;
	HeroController heroController;
	CharHeroController[] heroList;
	LevelController levelController;
	RaycastHit hit;
	Camera camera;
	bool flag;
	
	private string[] multiName = new string[] {"Multiply_1" , "Multiply_2" , "Multiply_3" , "Multiply_4"};
	// Use this for initialization
	void Start () {
		camera = GameObject.Find("UI_Camera").camera;
		mbController = GameObject.Find("missionboard").GetComponent<MissionBoardController>();
		levelController = GameObject.Find("level").GetComponent<LevelController>();
	}
	
	public void setHero(CardCharacter card){
		Util.print(className,"setHero");
		hero = card;
		heroSprite.spriteId = heroSprite.GetSpriteIdByName(hero.CharacterName);
		// checkStarNum loads heroList, which the next line indexes, so it must run first.
		checkStarNum();
		if(heroList[hero.CharacterID].IndexGrowUp < 5){
			coinObj.renderer.enabled = false;
			coinTxt.renderer.enabled = false;
			multiply.renderer.enabled = true;
			
			// For example, a roll of 65 fails the first test, passes the second and selects
			// multiName[1].
			int check = Random.Range(0, 100);	//0 ~ 99
			if(check < MULTI_VALUE1){
				multiplyID = 0;		//50%
			}else if(check < MULTI_VALUE2){
				multiplyID = 1;		//30%
			}else if(check < MULTI_VALUE3){
				multiplyID = 2;		//18%
			}else{
				multiplyID = 3;		//2%
			}
			
			multiply.SetSprite( multiName[multiplyID] );
			
		}else{
			multiply.renderer.enabled = false;
			coinObj.renderer.enabled = true;
			coinTxt.renderer.enabled = true;
			
			// This value is kept so that a pick later sends the amount that was displayed.
			coinNum = levelController.getGrowupOverCoin();
			coinTxt.text = coinNum.ToString();
			coinTxt.Commit();
		}
		
		flag = true;
	}
	
	/// <summary>
	/// Lazily caches the hero controller and its list on first use, because Start does not fetch
	/// them.
	/// </summary>
	void getHeroController(){
		if(heroController == null){
			heroController = GameObject.Find("heros").GetComponent<HeroController>();
			heroList = heroController.getHerosList();
		}
	}
	
	public void checkStarNum(){
		getHeroController();
		int index = heroList[hero.CharacterID].IndexGrowUp;
		
		for(int i =0; i < starList.Length; i ++){
			// Stars fill from the left: grow-up index 3 lights stars 0 to 2 and hides the rest.
			if(index > i){
				starList[i].renderer.enabled = true;
				
			}else{
				starList[i].renderer.enabled = false;
				
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		//for mouse & touch input event
		if(Input.touchCount>0){
			foreach(Touch touch in Input.touches){
				Ray ray = camera.ScreenPointToRay(touch.position);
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
		
		if(Application.platform!=RuntimePlatform.IPhonePlayer && Application.platform!=RuntimePlatform.Android){
			if (Input.GetMouseButtonDown(0)){
				if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, 100)){ 
					checkHit(hit);
				}
		    }
		}
	}
	
	void checkHit(RaycastHit hit){
		// Only the card actually hit responds, and the flag makes a card report once until setHero
		// is called again.
		if(hit.collider.tag.Equals("hero_card") && hit.collider.gameObject.transform == gameObject.transform){
			if(flag){
				flag = false;
				if(heroList[hero.CharacterID].IndexGrowUp < 5){
					mbController.setHeroMission( hero.CharacterID, multiplyID);
				}else{
					mbController.setHeroMissionCoin( hero.CharacterID, coinNum);
				}
			}
		}
	}
	
	/// <summary>
	/// Manual trigger with no raycast check. heroList must already be loaded by an earlier setHero.
	/// </summary>
	public void checkHit(){
		if(flag){
			flag = false;
			if(heroList[hero.CharacterID].IndexGrowUp < 5){
				mbController.setHeroMission( hero.CharacterID, multiplyID);
			}else{
				mbController.setHeroMissionCoin( hero.CharacterID, coinNum);
			}
		}
	}
}
