/*
 * Shows one friend hero in a list: name, level, upgrade price and three stat bars. Awake fixes
 * each bar's full-scale value and full pixel length. setFriendID must run before refreshFriendInfo
 * or upgradeFriend, because it caches the StageChController that refreshFriendInfo uses and fills
 * levelInfo. upgradeFriend spends coins, raises the stored hero level and redraws.
 */
using UnityEngine;

public class FriendButtonController : MonoBehaviour {

	private const string className="FriendButtonController";
	
	private const int MaxLevel=99;
	
	private int friendID;
	
	public tk2dTextMesh nameTxt;
	public tk2dTextMesh priceTxt;
	
	private CharFriendInfo friendInfo;
	
	public GameObject aniObj;

	public GameObject aniPositObj;
	
	public tk2dTextMesh friendLevelTxt;
	
	private int friendLevel;
	
	private LevelInfo levelInfo;

	public tk2dSlicedSprite apBar;
	public tk2dSlicedSprite dpBar;
	public tk2dSlicedSprite hpBar;

	

	private float apMaxValue;
	private float dpMaxValue;
	private float hpMaxValue;

	private float apMaxLength;
	private float dpMaxLength;
	private float hpMaxLength;
	
	private StageChController stageChController;
	
	private int chapter;
	
	void Awake () {
	
		Util.print(className,"Awake: time:"+Time.time);
	
		// Index MaxLevel-1 = 98 is the top level in a zero-based list. Each bar's full scale is
		// that level's stat times 1.6 times the chapter number.
		LevelInfo maxLevelInfo=GameDataManager.getLevelInfoList(MaxLevel-1);
	
		chapter=GameDataManager.getChapter();
		
		apMaxValue=maxLevelInfo.Ap*1.6f*chapter;
		dpMaxValue=maxLevelInfo.Dp*1.6f*chapter;
		hpMaxValue=maxLevelInfo.Hp*1.6f*chapter;
		
		// The bar widths set in the editor are taken as the full length, so they must be at full
		// size when Awake runs.
		apMaxLength=apBar.dimensions.x;
		dpMaxLength=dpBar.dimensions.x;
		hpMaxLength=hpBar.dimensions.x;
		
	}
	
	void Start () {
		
		
		
	}
	
	void LateUpdate(){
		
	}

	public int getFriendID(){
		return friendID;
	}
	
	public void setFriendID(int id ){
	
		Util.print(className,"setFriendID:start time:"+Time.time);
		
		friendID=id;
		
		// The controller is cached first, because refreshFriendInfo ends by calling it.
		stageChController=aniObj.GetComponent<StageChController>();
		refreshFriendInfo();
		
		
		Util.print(className,"setFriendID:end time:"+Time.time);
	}
	
	public void refreshFriendInfo(){
	
		friendLevel=GameDataManager.getHeroLevel(friendID);
		
		// The stored level is zero-based, so it is shown plus one.
		friendLevelTxt.text=(friendLevel+1).ToString();
		friendLevelTxt.Commit();
		
		friendInfo=GameDataManager.getFriendInfo(GameDataManager.getFriendID(friendID,friendLevel));
		
		Util.print(className,"setFriendName::"+friendInfo.CharacterName);
		setFriendName(friendInfo.CharacterName);
		LevelInfo levelInfoItem=GameDataManager.getLevelInfoList(friendLevel);
		
		// A new LevelInfo is built so the ability multipliers below change only this copy, not the
		// object returned by getLevelInfoList.
		levelInfo=new LevelInfo(levelInfoItem.ID,levelInfoItem.Level,
								levelInfoItem.Ap,levelInfoItem.Dp,levelInfoItem.Hp,
								levelInfoItem.Jwp,levelInfoItem.Exp,levelInfoItem.Rw_exp);
		
		Util.print(className,"AP:before:"+levelInfo.Ap+":apMaxValue:"+apMaxValue);
		
		levelInfo.Ap*=friendInfo.AbilityAP;
		levelInfo.Dp*=friendInfo.AbilityDP;
		levelInfo.Hp*=friendInfo.AbilityHP;
		
		Util.print(className,"AP:after:"+levelInfo.Ap+":apMaxValue:"+apMaxValue);
		
		setFriendPrice(levelInfo.Jwp);
		
		// Each bar width is the stat's share of the full scale. For example, Ap 50, apMaxValue 200
		// and apMaxLength 100 give a width of 25.
		apBar.dimensions=new Vector2((levelInfo.Ap/apMaxValue)*apMaxLength,apBar.dimensions.y);
		dpBar.dimensions=new Vector2((levelInfo.Dp/dpMaxValue)*dpMaxLength,dpBar.dimensions.y);
		hpBar.dimensions=new Vector2((levelInfo.Hp/hpMaxValue)*hpMaxLength,hpBar.dimensions.y);

		stageChController.refreshCharacter();
	
	}
	
	public void setFriendName(string name){
		if(nameTxt!=null){
			nameTxt.text=name;
			nameTxt.Commit();
		}
	}
	
	public void setFriendPrice(int priceV){
		if(priceTxt!=null){
			priceTxt.text=priceV.ToString();
			priceTxt.Commit();
		}
	}
	

	public void pressButton(){
		Util.print(className,"pressButton()");
	}
	
	public void setAniObj(bool flag){
		aniObj.SetActiveRecursively(flag);
		
		// Tree characters take a separate idle animation path and skip refreshCharacter.
		if(flag==true){
			StageChController chController=aniObj.GetComponent<StageChController>();
			
			if(chController.isTree){
				aniObj.GetComponent<StageChController>().setStateAniTree(StageChController.ANI_IDLE);
			}else{
				chController.refreshCharacter();
				aniObj.GetComponent<StageChController>().setStateAni(StageChController.ANI_IDLE);
			}
			
		}
	}
	
	public bool upgradeFriend(){
		
		Util.print(className,"upgradeFriend::"+friendID);
	
		// This returns true whenever the coins cover the price, including when the hero is already
		// at its chapter's level cap and only the popup appears.
		bool returnFlag=false;
		int coinScore=GameDataManager.getCoinScore();
		
		
		if(coinScore>=levelInfo.Jwp){
		
			returnFlag=true;
		
			Util.print(className,"friendLevel::"+friendLevel+":MAX:"+chapter);
			// The cap table is indexed by chapter-1, so the chapter must be 1 or more.
			if(friendLevel<Def.HERO_LEVEL_MAX[chapter-1]){
				// Coins are deducted and the level raised before refreshFriendInfo recomputes the
				// price and bars for the new level.
				coinScore-=levelInfo.Jwp;
				GameDataManager.setCoinScore(coinScore);
				
				GameDataManager.setHeroLevel(friendID,friendLevel+1);
				
				refreshFriendInfo();
				
				aniObj.GetComponent<StageChController>().setStateAni(StageChController.ANI_JUMP);
			}else{
				GameObject.Find("popupUpgradeMax").GetComponent<PopupUpgradeRockController>().setState(PopupController.STATE_SHOW);
			}
			
			
				
		}
		
		return returnFlag;
	}
	
	
	
	
	
}
