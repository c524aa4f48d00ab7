/*
 * Equips the ABU hero with props that depend on its level, and drives its ranged attack on top of
 * the shared hero behaviour inherited from CharHeroController. Awake reads the hero's current
 * level and loads the matching arm prop from Resources. Above the first level it also loads a cap
 * prop, and both props are parented to anchor objects. Start fetches the friend stats for the same
 * level, runs StartHero and parks the hero in STATE_MOVE_STOP. LateUpdate runs the shared hero
 * update only while the game is in STATE_PLAY, and fireBullet re-picks a random NPC on each call
 * and spawns a bullet chosen by level.
 */
using UnityEngine;

public class CharAbuController : CharHeroController
{
    private const string className = "CharAbuController";

    private GameObject probArmObj;
	private GameObject probCapObj;
	public GameObject prob1Posit;
	public GameObject probCapPosit;

    private void Awake()
    {
		heroID = GameDataManager.ABU;

        // heroLevelID is resolved here in Awake, ahead of Start, because both the prop choice
        // below and the bullet choice in fireBullet switch on it.
        heroLevelID = GameDataManager.getFriendID(heroID, GameDataManager.getHeroLevel(heroID));

        GameObject uniformObj = null;
        GameObject uniformCapObj = null;
        // Only the two higher levels set a cap prefab; at ABU_LV_1 uniformCapObj stays null, which
        // is why the cap spawn below skips that level.
        switch (heroLevelID)
        {
            case GameDataManager.ABU_LV_1:
                uniformObj = (GameObject)Resources.Load("probs/abu_prob_01");
                break;
            case GameDataManager.ABU_LV_2:
                uniformObj = (GameObject)Resources.Load("probs/abu_prob_02");
                uniformCapObj = (GameObject)Resources.Load("probs/abu_cap_02");
                break;
            case GameDataManager.ABU_LV_3:
                uniformObj = (GameObject)Resources.Load("probs/abu_prob_03");
                uniformCapObj = (GameObject)Resources.Load("probs/abu_cap_03");
                break;
        }
		
		probArmObj = (GameObject)Instantiate(uniformObj,prob1Posit.transform.position, uniformObj.transform.rotation);
		// The prop is spawned at the anchor's world position and then parented to prob1Posit, so
		// it stays attached as the model animates.
		probArmObj.transform.parent = prob1Posit.transform;
		
        if (heroLevelID != GameDataManager.ABU_LV_1)
        {
			// The cap spawns at the hero's own position and is then parented under probCapPosit,
			// keeping that world placement.
			probCapObj = (GameObject)Instantiate (uniformCapObj, gameObject.transform.position, uniformCapObj.transform.rotation);
			probCapObj.transform.parent = probCapPosit.transform;
		}
    }

    private void Start()
    {
        heroID = GameDataManager.ABU;

        charfriendInfo = GameDataManager.getFriendInfo(GameDataManager.getFriendID(heroID, GameDataManager.getHeroLevel(heroID)));

        StartHero();

        setState(STATE_MOVE_STOP);
    }

    private void Update()
    {
    }

    private void LateUpdate()
    {
        if (gameController.getState() != GameController.STATE_PLAY)
        {
            return;
        }
        LateUpdateHero();
    }
    public void checkNpcForFire()
    {
        Util.print(className, "checkNpcForFire::::");

        // Asks EnemyManager for a random NPC using the hero's x, its Outlook stat and 0.1f. Every
        // branch that rejects the result clears both target fields, so a target from an earlier
        // shot is never fired at.
        GameObject obj = enemyManager.getTargetNpcRandom(trans.position.x, charfriendInfo.Outlook, 0.1f);
        if (obj != null)
        {
            if (obj.active)
            {
                CharNpcController npcController = obj.GetComponent<CharNpcController>();
                if (npcController != null && npcController.attackAvailable())
                {
                    targetNpcObj = obj;
                    targetNpcController = targetNpcObj.GetComponent<CharNpcController>();
                }
                else
                {
                    targetNpcObj = null;
                    targetNpcController = null;
                }
            }
            else
            {
                targetNpcObj = null;
                targetNpcController = null;
            }
        }
        else
        {
            targetNpcObj = null;
            targetNpcController = null;
        }
    }
    public override void fireBullet()
    {
        Util.print(className, "fireBullet::::");
        checkNpcForFire();

        // targetNpcController comes straight from checkNpcForFire, which may have cleared it to
        // null, so nothing fires without a current available target.
        if (targetNpcController != null && targetNpcController.attackAvailable())
        {
			soundManager.playEffect (32);

            int bulletID = 0;
            switch (heroLevelID)
            {
                case GameDataManager.ABU_LV_1:
                    bulletID = BulletHeroController.ABU_1;
                    break;
                case GameDataManager.ABU_LV_2:
                    bulletID = BulletHeroController.ABU_2;
                    break;
                case GameDataManager.ABU_LV_3:
                    bulletID = BulletHeroController.ABU_3;
                    break;
            }

            // With a buff active, buffAttackValue is added to AttackPower for this bullet only.
            // Either way the bullet is aimed at the target's Front object.
            if (!buffFlag)
            {
                bulletManager.createBulletHero(bulletID, indexGrowUp,
                    levelInfo.Level, AttackPower, attackPositObj.transform.position, targetNpcController.Front);
            }
            else
            {
                bulletManager.createBulletHero(bulletID, indexGrowUp,
                    levelInfo.Level, AttackPower + buffAttackValue, attackPositObj.transform.position, targetNpcController.Front);
            }
        }
    }
}
