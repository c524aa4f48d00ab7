/*
 * Runs one shop entry for a tommy: its name, price, level, stat bars, looping animation, buying
 * and selecting. Awake fixes the bar scales using the max-level stats times 1.3 times the current
 * chapter, and records each bar's full width. setTommyID must come after Awake. It starts the
 * animation, loads the tommy's info, shows its name and price, then calls refreshFriendInfo, which
 * later calls also depend on. buyTommy spends coins and marks the tommy bought.
 */
using UnityEngine;

public class TommyButtonController : MonoBehaviour {
    private const string className =  "TommyButtonController";
    private const int MaxLevel = 99;
	private int tommyID;

	private static string[] TOMMY_SPRITE = {
		"product_basic", "product_knight", "product_dragon",
		"product_zombie", "product_robot", "product_hero"
	};

	private string  tommyName;
	public tk2dTextMesh  nameTxt;
	
	public tk2dSprite productCase;

	public tk2dTextMesh  priceTxt;
	
	public tk2dTextMesh  tommyLevelTxt;

	private int tommyPrice;

	private CharInfo tommyInfo;
	private int tommyLevel;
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

	private int chapter;

	void Awake () {
		// Level entries are zero-based (refreshFriendInfo shows index plus 1), so index 98 is
		// displayed level 99.
		LevelInfo maxLevel = GameDataManager.getLevelInfoList(MaxLevel - 1);
		chapter = GameDataManager.getChapter();
		// For example, a max Ap of 100 in chapter 2 gives 260 as the full-bar value.
		apMaxValue = maxLevel.Ap * 1.3f * chapter;
		dpMaxValue = maxLevel.Dp * 1.3f * chapter;
		hpMaxValue = maxLevel.Hp * 1.3f * chapter;


		apMaxLength = apBar.dimensions.x;
		dpMaxLength = dpBar.dimensions.x;
		hpMaxLength = hpBar.dimensions.x;

	}

    void Start() {
        Util.print(className, "tommyID::" + tommyID +  ":objName:" + this.name);
    }

    void Update() {
    }

	public int getTommyID () {
		return tommyID;
	}

	public void setTommyID(int id) {
		tommyID = id;

		// Each call multiplies the current scale, so calling it again grows the model further.
		aniObj.transform.localScale = aniObj.transform.localScale * 1.5f;

		int aniCount = aniObj.animation.GetClipCount();
		aniList = new string[aniCount];
		int index = 0;
		foreach(AnimationState anime in aniObj.animation) {
			Util.print(className, "aniList:" + index + ":=" +  anime.name);
			aniList[index] = anime.name;
			index++;
		}

		// This needs aniObj to have at least one clip, because aniList[0] is played.
		playAnimation ();

		tommyInfo = GameDataManager.getTommyInfo(tommyID);
		Util.print(className, "setTommyName::" + tommyInfo.CharacterName);
		setTommyName(tommyInfo.CharacterName);
		setTommyPrice(tommyInfo.Price);

		refreshFriendInfo ();

	}

	public void refreshFriendInfo () {
		// Every tommy reads the same shared level, HERO_TS, not its own.
		tommyLevel = GameDataManager.getHeroLevel(GameDataManager.HERO_TS);

		tommyLevelTxt.text = (tommyLevel + 1).ToString();
		tommyLevelTxt.Commit();

		LevelInfo tempInfo = GameDataManager.getLevelInfoList (tommyLevel);

		// Building a new LevelInfo keeps the scaling below from changing the entry that
		// getLevelInfoList returned.
		levelInfo = new LevelInfo (tempInfo.ID, tempInfo.Level, tempInfo.Ap, tempInfo.Dp, tempInfo.Hp,  tempInfo.Jwp,  tempInfo.Exp,  tempInfo.Rw_exp);
		levelInfo.Ap *= tommyInfo.AbilityAP;
		levelInfo.Dp *= tommyInfo.AbilityDP;
		levelInfo.Hp *= tommyInfo.AbilityHP;

		// For example, a scaled Ap of 50 with a max of 260 and a full width of 200 gives a bar of
		// about 38.5.
		apBar.dimensions = new Vector2 (levelInfo.Ap /apMaxValue * apMaxLength, apBar.dimensions.y);
		dpBar.dimensions = new Vector2 (levelInfo.Dp /dpMaxValue * dpMaxLength, dpBar.dimensions.y);
		hpBar.dimensions = new Vector2 (levelInfo.Hp /hpMaxValue * hpMaxLength, hpBar.dimensions.y);

		
		if (GameDataManager.getTommyBuy(tommyID)) {
			
			productCase.gameObject.SetActiveRecursively(false);
		} else {
			// TOMMY_SPRITE has six names, so an unbought tommyID must be between 0 and 5.
			setTommySprite(TOMMY_SPRITE[tommyID]);
		}
	}

	public void setTommyName(string name) {
		tommyName = name;
		if (nameTxt != null) {
			nameTxt.text = tommyName;
			nameTxt.Commit();
		}
	}

	public void setTommySprite(string name) {
		if (productCase != null) {
		productCase.spriteId = productCase.GetSpriteIdByName(name);

		}
	}

	public void setTommyPrice(int priceV) {
		tommyPrice = priceV;
		if (priceTxt != null) {
			priceTxt.text = tommyPrice.ToString();
			priceTxt.Commit();
		}
	}

	public void pressButton () {
		Util.print(className, "pressButton()");
	}
	
	public GameObject aniObj;
	protected string[] aniList;
	
	public void playAnimation() {

		aniObj.animation.wrapMode = WrapMode.Loop;
		aniObj.animation.CrossFade(aniList[0]);
	}

	public GameObject tommyPosit;

	public void setAniObj (bool flag) {
		aniObj.SetActiveRecursively(flag);
		if (flag) {
			playAnimation();
		}
		
		// Runs whether the object is being shown or hidden.
		refreshFriendInfo ();
		
	}

	public bool buyTommy() {
		bool flag = false;
		int coinScore = GameDataManager.getCoinScore();
		// A coin total equal to the price is enough to buy. On failure, nothing changes and false
		// is returned.
		if (coinScore >= tommyInfo.Price) {
			coinScore -= tommyInfo.Price;
			GameDataManager.setCoinScore(coinScore);
			GameDataManager.setTommyBuy(tommyID, true);
			refreshFriendInfo();
			flag = true;
		} else {
			flag = false;
		}
		return flag;
	}

	public void selectTommy() {
		GameDataManager.setTommySelect(tommyID);
	}
}
