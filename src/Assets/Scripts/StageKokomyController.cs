/*
 * Sets how the hero KOKOMY looks on the stage. The hero's level is turned into a friend ID, and
 * that ID decides which of the three prob objects are shown and which texture goes on the
 * material.
 */
using UnityEngine;

public class StageKokomyController : StageChController {
	
	private new const string className = "StageKokomyController";
	
	public GameObject prob01;
	public GameObject prob02;
	public GameObject prob03;
	
	public Texture2D[] texture;
	public Material material;
	
	private int heroLevelID;
	
	/// <summary>
	/// Replaces the base version, so nothing is loaded from Resources here. ID_KOKOMY_002 shows
	/// prob01 and prob02 together, and ID_KOKOMY_003 shows only prob03. The texture array needs at
	/// least three entries, and an ID that matches no case changes nothing.
	/// </summary>
	public override void refreshCharacter(){
		heroLevelID = GameDataManager.getFriendID(HeroID.KOKOMY, GameDataManager.getHeroLevel(HeroID.KOKOMY));
		
		Util.print(className, "refreshCharacter():" + heroLevelID);
		
		switch (heroLevelID) {
			case GameDataManager.ID_KOKOMY_001:
				prob01.SetActiveRecursively(false);
				prob02.SetActiveRecursively(false);
				prob03.SetActiveRecursively(false);
				
				material.SetTexture("_MainTex", texture[0]);
				break;
				
			case GameDataManager.ID_KOKOMY_002:
				prob01.SetActiveRecursively(true);
				prob02.SetActiveRecursively(true);
				prob03.SetActiveRecursively(false);
				
				material.SetTexture("_MainTex", texture[1]);
				break;
			
			case GameDataManager.ID_KOKOMY_003:
				prob01.SetActiveRecursively(false);
				prob02.SetActiveRecursively(false);
				prob03.SetActiveRecursively(true);
				
				material.SetTexture("_MainTex", texture[2]);
				break;
		}
	}
}
