/*
 * Shows the background figure for the hero KOKOMY in the look that matches its level. Unlike the
 * other hero controllers, it toggles three child objects, and the second level shows two of them
 * at once. The material's main texture is swapped to match. Awake runs the refresh once, and
 * callers can run it again through the base.
 */
using UnityEngine;

public class BgKokomyController : BgChController {

	private const string className="BgKokomyController";
	
	public GameObject prob01;
	public GameObject prob02;
	public GameObject prob03;
	
	public Texture2D[] texture;
	public Material material;
	private int heroLevelID;
	
	void Awake () {
		refreshCharacter();
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void refreshCharacter(){
	
		heroLevelID=GameDataManager.getFriendID(GameDataManager.HERO_KOKOMY,GameDataManager.getHeroLevel(GameDataManager.HERO_KOKOMY));
		// An ID outside the three cases leaves every object and the texture unchanged.
		switch(heroLevelID){
		
			case GameDataManager.ID_KOKOMY_001:
				prob01.SetActiveRecursively(false);
				prob02.SetActiveRecursively(false);
				prob03.SetActiveRecursively(false);
				material.SetTexture("_MainTex",texture[0]);
			break;
			case GameDataManager.ID_KOKOMY_002:
				prob01.SetActiveRecursively(true);
				prob02.SetActiveRecursively(true);
				prob03.SetActiveRecursively(false);
				material.SetTexture("_MainTex",texture[1]);
			break;
			case GameDataManager.ID_KOKOMY_003:
				prob01.SetActiveRecursively(false);
				prob02.SetActiveRecursively(false);
				prob03.SetActiveRecursively(true);
				material.SetTexture("_MainTex",texture[2]);
			break;
		
		}
	
	}
	
}
