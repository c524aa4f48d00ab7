/*
 * Shows the tree at the size that matches its hero level. The friend ID picks one of three sprite
 * names, and the sprite is set on the tk2dSprite of aniObj.
 */
using UnityEngine;

public class StageTreeController : StageChController {
    private const string className = "StageTreeController"; 

    private string[] treeName = {
        "tree_Small", "tree_Middle", "tree_big"
    };
    private int heroLevelID;

    public override void refreshCharacter() {
        heroLevelID = GameDataManager.getFriendID(GameDataManager.HERO_TREE, GameDataManager.getHeroLevel(GameDataManager.HERO_TREE));
        Util.print(className, "refreshCharacter():" + heroLevelID);

        // The sprite component is fetched on the first call and reused on later calls.
        if (treeSprite == null) {
            treeSprite = aniObj.GetComponent<tk2dSprite>();
        }

        // IDs outside the three cases keep the current sprite.
        switch (heroLevelID) {
            case GameDataManager.ID_TREE_001:
                treeSprite.SetSprite(treeName[0]);
                break;
            case GameDataManager.ID_TREE_002:
                treeSprite.SetSprite(treeName[1]);
                break;
            case GameDataManager.ID_TREE_003:
                treeSprite.SetSprite(treeName[2]);
                break;
        }


    }
}
