using UnityEngine;

public class StageTreeController : StageChController {
    private const string className = "StageTreeController"; 

    private string[] treeName = {
        "tree_Small", "tree_Middle", "tree_big"
    };
    private int heroLevelID;

    public override void refreshCharacter() {
        heroLevelID = GameDataManager.getFriendID(8, GameDataManager.getHeroLevel(8));
        Util.print(className, "refreshCharacter():" + heroLevelID);

        if (treeSprite == null) {
            treeSprite = aniObj.GetComponent<tk2dSprite>();
        }

        switch (heroLevelID) {
            case 21:
                treeSprite.SetSprite(treeName[0]);
                break;
            case 22:
                treeSprite.SetSprite(treeName[1]);
                break;
            case 23:
                treeSprite.SetSprite(treeName[2]);
                break;
        }


    }
}
