using UnityEngine;

public class BgTreeController : BgChController {

	private const string className="BgTreeController";
	
	private tk2dSprite sprite;
	
	private int heroLevelID;
	
	private string[] spriteName=new string[]{"tree_Small","tree_Middle","tree_big"};
	
	void Awake () {
		refreshCharacter();
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void refreshCharacter(){
		
		heroLevelID=GameDataManager.getFriendID(8,GameDataManager.getHeroLevel(8));
		
		if(this.sprite==null){
			sprite=this.gameObject.GetComponent<tk2dSprite>();
		}
		
		switch(heroLevelID){
		
			case 21:
				sprite.SetSprite(spriteName[0]);
				break;
			case 22:
				sprite.SetSprite(spriteName[1]);
				break;
			case 23:
				sprite.SetSprite(spriteName[2]);
				break;
		
		
		}
		
		
	}
	
}
