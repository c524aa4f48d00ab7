using UnityEngine;

public class StageTotoController : StageChController {
    private const string className = "StageTotoController"; 


    public GameObject prob03;
    public Texture2D[] texture;
    public Material material;
    private int heroLevelID;

    public override void refreshCharacter() {
        heroLevelID = GameDataManager.getFriendID(6, GameDataManager.getHeroLevel(6));
        Util.print(className, "refreshCharacter():" + heroLevelID);

        switch (heroLevelID) {
            
            case 9:
                prob03.SetActiveRecursively(false);
                material.SetTexture("_MainTex",texture[0]);
                break;
            case 10:
                prob03.SetActiveRecursively(false);
                material.SetTexture("_MainTex",texture[1]);
                break;
            case 11:
                prob03.SetActiveRecursively(true);
                material.SetTexture("_MainTex",texture[2]);
                break;
        }


    }
}
