/*
 * Shows the hero's level and experience bar during a stage and applies experience gains. Start
 * finds the hero and the text and clipped-sprite children, and loads the stored level, experience
 * and threshold. It then places the bar near the top left and slides it in. addExpValue keeps
 * experience in memory and writes it to GameDataManager at most once per 10-second window, which
 * LateUpdate opens. A level-up stores the overflow and the next level, then reloads everything.
 * OnDestroy writes the last value.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {
	
	private const string className = "LevelController";
	
	private const float updateTimeMax = 10.0f;
	
	public	Camera uiCamera;
	private Vector3 positShow;
	private Vector3 positHide;
	
	private tk2dTextMesh leveltxt;
	private tk2dClippedSprite sprite;
	protected tk2dTextMesh expText;
	
	private int levelNum;
	private long levelExp;
	private long levelExpMax;
	
	private CharHeroController heroController;
	
	protected bool visibleExpText;
	
	private bool updateFlag;
	/// <summary>
	/// Starting at the maximum opens the first save window on the first LateUpdate.
	/// </summary>
	private float updateTime = updateTimeMax;
	
	private int chapter;
	private int stage;
	
	private void	Awake(){
		chapter = GameDataManager.getChapter();
		stage = GameDataManager.getStage();
	}
	
	private void	Start () {
		
		heroController = GameObject.Find("TS").GetComponent<CharHeroController>();
		
		leveltxt = transform.FindChild("leveltxt").GetComponent<tk2dTextMesh>();
		sprite = transform.FindChild("exp").GetComponent<tk2dClippedSprite>();

		updateLevelInfoFirst();
		
		// Only x is taken from this point, 5% in from the left edge; y and z stay as placed.
		Vector3 posit1 = uiCamera.ScreenToWorldPoint(new Vector3(Screen.width*0.05f, Screen.height*0.94f, 0));
		
		transform.position = new Vector3(posit1.x, transform.position.y, transform.position.z);
		
		positShow = transform.position;
		positHide = positShow+new Vector3(0, 0.3f, 0);
		
		setVisible(true);
		
		GameObject prefab = (GameObject)Resources.Load("text");
		if(visibleExpText){
			expText = ((GameObject)Instantiate(prefab, transform.position + new Vector3(0.2f, 0, 0), prefab.transform.rotation)).GetComponent<tk2dTextMesh>();
			expText.transform.parent = transform;
			expText.text = "/";
		}
	}
	
	public	void	updateLevelInfoFirst(){
		levelNum = GameDataManager.getHeroLevel(GameDataManager.HERO_TS);
		levelExp = GameDataManager.getHeroExp();
		levelExpMax = GameDataManager.getLevelInfoList(levelNum).Exp;
		updateExpInfo();
		updateLevelInfo();
	}
	
	public	void	updateExpInfo(){
		if(sprite != null){
			// The bar height is the filled fraction: 30 of 120 gives 0.25.
			sprite.ClipRect = new Rect(0, 0, 1, (float)levelExp/(float)levelExpMax);
		}
		if(visibleExpText && expText != null){
			expText.text = levelExp+"/"+levelExpMax;
			expText.Commit();
		}
	}
	
	public	void	updateLevelInfo(){
		if(leveltxt != null){
			// The stored level is shown plus one, so 0 displays as 1.
			leveltxt.text = (levelNum+1).ToString();
			leveltxt.Commit();
		}
	}
	
	private void	LateUpdate(){
		if(!updateFlag){
			if(updateTime >= updateTimeMax){
				updateTime = 0.0f;
				updateFlag = true;
			}else{
				updateTime += Time.deltaTime;
			}
		}
	}
	
	// leaving the stage saves what the 10 s wait has not
	private void	OnDestroy(){
		GameDataManager.setHeroExp(levelExp);
	}
	
	public	void	addExpValue(long expValue){
		// Example: 90 of 100 plus 25 saves 15 as the new experience and level + 1, then reloads
		// from GameDataManager. At the chapter's cap (HERO_LEVEL_MAX indexed by chapter - 1)
		// nothing changes.
		if((levelExp + expValue) >= levelExpMax){
			if(levelNum < Def.HERO_LEVEL_MAX[chapter-1]){
				GameDataManager.setHeroExp(levelExp+expValue-levelExpMax);
				GameDataManager.setHeroLevel(7, levelNum+1);
				updateLevelInfoFirst();
				if(heroController != null){
					heroController.refreshLevelInfo();
				}
			}
		}else{
			levelExp += expValue;
			
			// updateFlag limits writes to one per window; between writes only the in-memory value
			// grows.
			if(updateFlag){
				updateFlag = false;
				GameDataManager.setHeroExp(levelExp);
			}
			
			updateExpInfo();
		}
	}
	
	public	void	setVisible(bool flag){
		if(flag){
			transform.position = positHide;
			iTween.MoveTo(gameObject, iTween.Hash("position",positShow,"easeType","easeInExpo","time",0.5f,"delay",0));
		}else{
			transform.position = positShow;
			iTween.MoveTo(gameObject, iTween.Hash("position",positHide,"easeType","easeInExpo","time",0.5f,"delay",0));
		}		
	}
	
	public	int	getGrowupOverCoin(){
		int value = 0;
		// Example: level 4, stage 2, chapter 3 gives (4 + 2) * 3 = 18.
		value = (levelNum+stage)*chapter;
		
		return value;
	}
}
