using UnityEngine;

public class StagePuttyController : StageChController {
    private const string className = "StagePuttyController"; 

	public GameObject prob02;
	public GameObject prob03;

	public Texture2D[] texture;
	public Material material;

	private int heroLevelID;

	public override void refreshCharacter() {
		
		heroLevelID = GameDataManager.getFriendID(5, GameDataManager.getHeroLevel(5));
		
		Util.print(className, "refreshCharacter():" + heroLevelID);

		switch (heroLevelID) {
		case 12:
			prob02.SetActiveRecursively (true);
			prob03.SetActiveRecursively(false);
			material.SetTexture("_MainTex",texture[0]);
			break;
		case 13:
			prob02.SetActiveRecursively (false);
			prob03.SetActiveRecursively(false);
			material.SetTexture("_MainTex",texture[1]);
			break;
		case 14:
			prob02.SetActiveRecursively (false);
			prob03.SetActiveRecursively(true);
			material.SetTexture("_MainTex",texture[2]);
			break;
		}
	}
}
