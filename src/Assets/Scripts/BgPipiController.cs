/*
 * Shows the background figure for HERO_PIPI1 in the look that matches its level. The stored level
 * becomes a friend ID, which picks the visible child objects and one of three material textures.
 * The refresh runs in Awake, and callers can run it again through the BgChController base.
 */
using UnityEngine;

public class BgPipiController : BgChController {

	private const string className="BgPipiController";
	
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
	
		heroLevelID=GameDataManager.getFriendID(GameDataManager.HERO_PIPI1,GameDataManager.getHeroLevel(GameDataManager.HERO_PIPI1));
		// An ID outside these three cases leaves the scene untouched.
		switch(heroLevelID){
		
			case GameDataManager.ID_PIPI_001:
				prob02.SetActiveRecursively(false);
				prob03.SetActiveRecursively(false);
				material.SetTexture("_MainTex",texture[0]);
			break;
			case GameDataManager.ID_PIPI_002:
				prob02.SetActiveRecursively(true);
				prob03.SetActiveRecursively(false);
				material.SetTexture("_MainTex",texture[1]);
			break;
			case GameDataManager.ID_PIPI_003:
				prob02.SetActiveRecursively(false);
				prob03.SetActiveRecursively(true);
				material.SetTexture("_MainTex",texture[2]);
			break;
		
		}
	
	}
	
}
