/*
 * Shows the background figure for the hero PILO in the look that matches its level. The hero level
 * is converted to a friend ID, which selects which child objects are visible and which of three
 * textures the material shows. Awake runs this once, and callers can run it again through the base
 * class.
 */
using UnityEngine;

public class BgPiloController : BgChController {

	private const string className="BgPiloController";
	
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
	
		heroLevelID=GameDataManager.getFriendID(GameDataManager.HERO_PILO,GameDataManager.getHeroLevel(GameDataManager.HERO_PILO));
		// An unmatched ID changes nothing. The texture array needs at least three entries.
		switch(heroLevelID){
		
			case GameDataManager.ID_PILO_001:
				prob02.SetActiveRecursively(false);
				prob03.SetActiveRecursively(false);
				material.SetTexture("_MainTex",texture[0]);
			break;
			case GameDataManager.ID_PILO_002:
				prob02.SetActiveRecursively(true);
				prob03.SetActiveRecursively(false);
				material.SetTexture("_MainTex",texture[1]);
			break;
			case GameDataManager.ID_PILO_003:
				prob02.SetActiveRecursively(false);
				prob03.SetActiveRecursively(true);
				material.SetTexture("_MainTex",texture[2]);
			break;
		
		}
	
	}
	
}
