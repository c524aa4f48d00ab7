/*
 * Sets the tree sprite on this GameObject to small, middle or big according to the tree hero's
 * level. Awake runs this once, and callers can run it again through the base class.
 */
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
		
		heroLevelID=GameDataManager.getFriendID(GameDataManager.HERO_TREE,GameDataManager.getHeroLevel(GameDataManager.HERO_TREE));
		
		// The sprite is fetched on the first call and cached, because Awake calls this before any
		// other setup.
		if(this.sprite==null){
			sprite=this.gameObject.GetComponent<tk2dSprite>();
		}
		
		// An unmatched ID leaves the current sprite in place.
		switch(heroLevelID){
		
			case GameDataManager.ID_TREE_001:
				sprite.SetSprite(spriteName[0]);
				break;
			case GameDataManager.ID_TREE_002:
				sprite.SetSprite(spriteName[1]);
				break;
			case GameDataManager.ID_TREE_003:
				sprite.SetSprite(spriteName[2]);
				break;
		
		
		}
		
		
	}
	
}
