/*
 * Drives the hero whose ID is HERO_PUTTY, a ranged attacker that throws from both hands. Awake
 * chooses the cap models and a hand prop from the level ID, which is 12, 13 or 14, and puts one
 * copy of the prop in each hand. Movement runs through LateUpdateHero. fireBullet throws from the
 * left hand and fireBullet2 from the right; each one looks for a target again first.
 */
using UnityEngine;

public class CharPuttyController : CharHeroController {

	private const string className = "CharPuttyController";

	public GameObject putty_cap_01 = null;

	public GameObject putty_cap_03 = null;

	public GameObject rightHandPosit = null;
	
	public GameObject leftHandPosit = null;

	private GameObject leftProb = null;

	private GameObject rightProb = null;
	
	private void Awake ()
	{
		heroID = GameDataManager.HERO_PUTTY;
		heroLevelID = GameDataManager.getFriendID (heroID, GameDataManager.getHeroLevel (heroID));
		GameObject probPrefab = null;
		// Level 12 shows cap 01, level 14 shows cap 03, and level 13 hides both; each level loads
		// its own prop prefab.
		switch (heroLevelID) {
		case 12:
			putty_cap_01.SetActiveRecursively (true);
			putty_cap_03.SetActiveRecursively (false);
			probPrefab = (GameObject)Resources.Load ("probs/putty_prob_01");
			break;
		case 13:
			putty_cap_01.SetActiveRecursively (false);
			putty_cap_03.SetActiveRecursively (false);
			probPrefab = (GameObject)Resources.Load ("probs/putty_prob_02");
			break;
		case 14:
			putty_cap_01.SetActiveRecursively (false);
			putty_cap_03.SetActiveRecursively (true);
			probPrefab = (GameObject)Resources.Load ("probs/putty_prob_03");
			break;
		}
        // The same prefab is instantiated twice, once for each hand, and parented so each copy
        // follows its hand.
        leftProb = (GameObject)Instantiate(probPrefab, leftHandPosit.transform.position, probPrefab.transform.rotation);
		leftProb.transform.parent = leftHandPosit.transform;
        rightProb = (GameObject)Instantiate(probPrefab, rightHandPosit.transform.position, probPrefab.transform.rotation);
		rightProb.transform.parent = rightHandPosit.transform;
	}
	
	private void Start ()
	{
		// heroID is set again here, with the same value Awake gave it, before the friend info is
		// loaded.
		heroID = GameDataManager.HERO_PUTTY;
		this.charfriendInfo = GameDataManager.getFriendInfo (GameDataManager.getFriendID (heroID, GameDataManager.getHeroLevel (heroID)));
		StartHero ();
		setState (STATE_START);
	}

	private void Update ()
	{
	}

	private void LateUpdate ()
	{
		if (gameController.getState () != GameController.STATE_GAME) {
			return;
		}
		LateUpdateHero ();
	}

	/// <summary>
	/// Search within Outlook range using the long-distance lookup. The target and its controller
	/// are either both set or both cleared.
	/// </summary>
	public void checkNpcForFire ()
	{
		Util.print (className, "checkNpcForFire::::");
		GameObject target = enemyManager.getTargetNpcLongDistance (trans.position.x, charfriendInfo.Outlook);
		if (target != null && target.active) {
			CharNpcController controller = target.GetComponent<CharNpcController> ();
			if (controller.attackAvailable ()) {
				targetNpcObj = target;
				targetNpcController = targetNpcObj.GetComponent<CharNpcController> ();
			} else {
				targetNpcObj = null;
				targetNpcController = null;
			}
		} else {
			targetNpcObj = null;
			targetNpcController = null;
		}
	}
	
	/// <summary>
	/// Left-hand throw. The bullet type comes from the level: 4, 17 or 18. With a buff,
	/// buffAttackValue is added to AttackPower.
	/// </summary>
	public override void fireBullet ()
	{
		Util.print (className, "fireBullet::::");
		checkNpcForFire ();
		if (targetNpcController != null && targetNpcController.attackAvailable ()) {
			soundManager.playEffect (SoundManager.EF_30);
			int bulletType = 0;
			switch (heroLevelID) {
			case 12:
				bulletType = 4;
				break;
			case 13:
				bulletType = 17;
				break;
			case 14:
				bulletType = 18;
				break;
			}
			if (buffFlag) {
				bulletManager.createBulletHero (bulletType, indexGrowUp, levelInfo.Level, AttackPower + buffAttackValue, leftHandPosit.transform.position, targetNpcController.Front);
			} else {
				bulletManager.createBulletHero (bulletType, indexGrowUp, levelInfo.Level, AttackPower, leftHandPosit.transform.position, targetNpcController.Front);
			}
		}
	}

	/// <summary>
	/// Right-hand throw, matching fireBullet except that the bullet starts at rightHandPosit; it
	/// also searches for a target again, so the two hands may hit different enemies.
	/// </summary>
	public override void fireBullet2 ()
	{
		Util.print (className, "fireBullet2::::");
		checkNpcForFire ();
		if (targetNpcController != null && targetNpcController.attackAvailable ()) {
			soundManager.playEffect (SoundManager.EF_30);
			int bulletType = 0;
			switch (heroLevelID) {
			case 12:
				bulletType = 4;
				break;
			case 13:
				bulletType = 17;
				break;
			case 14:
				bulletType = 18;
				break;
			}
			if (buffFlag) {
				bulletManager.createBulletHero (bulletType, indexGrowUp, levelInfo.Level, AttackPower + buffAttackValue, rightHandPosit.transform.position, targetNpcController.Front);
			} else {
				bulletManager.createBulletHero (bulletType, indexGrowUp, levelInfo.Level, AttackPower, rightHandPosit.transform.position, targetNpcController.Front);
			}
		}
	}

}
