/*
 * Sets the Toto figure on the stage screen from its hero level. Only prob03 is toggled: it appears
 * at level 003 and is hidden at 001 and 002. The material's main texture moves through texture
 * entries 0 to 2 to match the level. IDs outside these three cases leave everything unchanged.
 */
using UnityEngine;

public class StageTotoController : StageChController {
    private const string className = "StageTotoController"; 


    public GameObject prob03;
    public Texture2D[] texture;
    public Material material;
    private int heroLevelID;

    public override void refreshCharacter() {
        heroLevelID = GameDataManager.getFriendID(GameDataManager.HERO_TOTO, GameDataManager.getHeroLevel(GameDataManager.HERO_TOTO));
        Util.print(className, "refreshCharacter():" + heroLevelID);

        switch (heroLevelID) {
            
            case GameDataManager.ID_TOTO_001:
                prob03.SetActiveRecursively(false);
                material.SetTexture("_MainTex",texture[0]);
                break;
            case GameDataManager.ID_TOTO_002:
                prob03.SetActiveRecursively(false);
                material.SetTexture("_MainTex",texture[1]);
                break;
            case GameDataManager.ID_TOTO_003:
                prob03.SetActiveRecursively(true);
                material.SetTexture("_MainTex",texture[2]);
                break;
        }


    }
}
