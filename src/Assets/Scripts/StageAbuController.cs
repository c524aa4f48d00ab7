/*
 * Sets how the hero ABU looks on the stage. The hero's level is turned into a friend ID, and that
 * ID decides which of the two prob objects is shown and which texture goes on the material.
 */
using UnityEngine;

public class StageAbuController : StageChController {
	
	private new const string className = "StageAbuController";
	
	public GameObject prob02;
	public GameObject prob03;
	
	public Texture2D[] texture;
	public Material material;
	
	private int heroLevelID;
	
	/// <summary>
	/// Replaces the base version, so nothing is loaded from Resources here. The texture array must
	/// hold at least three entries. An ID that matches no case leaves the props and the material as
	/// they were.
	/// </summary>
	public override void refreshCharacter(){
		heroLevelID = GameDataManager.getFriendID(HeroID.ABU, GameDataManager.getHeroLevel(HeroID.ABU));
		
		Util.print(className, "refreshCharacter():" + heroLevelID);
		
		switch (heroLevelID) {
			case GameDataManager.ID_ABU_001:
				prob02.SetActiveRecursively(false);
				prob03.SetActiveRecursively(false);
				
				material.SetTexture("_MainTex", texture[0]);
				break;
				
			case GameDataManager.ID_ABU_002:
				prob02.SetActiveRecursively(true);
				prob03.SetActiveRecursively(false);
				
				material.SetTexture("_MainTex", texture[1]);
				break;
			
			case GameDataManager.ID_ABU_003:
				prob02.SetActiveRecursively(false);
				prob03.SetActiveRecursively(true);
				
				material.SetTexture("_MainTex", texture[2]);
				break;
		}
	}
}
