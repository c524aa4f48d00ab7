/*
 * Drives the hero whose ID is HERO_PILO. It hits its target directly instead of creating bullets,
 * and swaps between open and closed umbrella models during the attack. Awake sets the umbrella
 * textures and the cap from the level ID, which is 0, 1 or 2. Start finds the two umbrella objects
 * and closes the umbrella. fireBullet rolls for a hit with checkFireBullet, damages the target,
 * and opens the umbrella. fireBulletComplet closes it again.
 */
using UnityEngine;

public class CharPiloController : CharHeroController
{
	private const string className = "CharPiloController";

	private const int ARM_CLOSE = 0;

	private const int ARM_OPEN = 1;

    /// <summary>
    /// Each level of difference between Pilo and the enemy moves the hit chance by this many
    /// percentage points.
    /// </summary>
    private const int gapValue = 5;

    private int baseValue = 100;

	private int stateArm = 0;

	private GameObject[] arms = new GameObject[2];

	private GameObject probCapObj = null;
	
	public GameObject probCapPosit = null;

	/// <summary>
	/// Both texture path arrays are indexed directly by heroLevelID, which is assumed to be 0, 1 or
	/// 2.
	/// </summary>
	private string[] umbrellaOpenName = new string[] {
		"friendmap/Pilo_umbrella_01_01",
		"friendmap/Pilo_umbrella_01_02",
		"friendmap/Pilo_umbrella_01_03"
	};
	
	private string[] umbrellaCloseName = new string[] {
		"friendmap/Pilo_umbrella_02_01",
		"friendmap/Pilo_umbrella_02_02",
		"friendmap/Pilo_umbrella_02_03"
	};

	private Texture2D umbrellaTexture = null;

	public Material umbrellaOpenMat = null;

	public Material umbrellaCloseMat = null;
	
	private void Awake ()
	{
		heroID = GameDataManager.HERO_PILO;
		heroLevelID = GameDataManager.getFriendID (heroID, GameDataManager.getHeroLevel (heroID));
		GameObject probPrefab = null;
		switch (heroLevelID) {
		case 1:
			probPrefab = (GameObject)Resources.Load ("probs/pilo_prob_02");
			break;
		case 2:
			probPrefab = (GameObject)Resources.Load ("probs/pilo_prob_03");
			break;
		}
		// A texture is applied to the shared material only if Resources.Load finds it; otherwise
		// the material keeps its current texture.
		if ((umbrellaTexture = (Texture2D)Resources.Load (umbrellaOpenName [heroLevelID]))) {
			umbrellaOpenMat.SetTexture ("_MainTex", umbrellaTexture);
		}
		if ((umbrellaTexture = (Texture2D)Resources.Load (umbrellaCloseName [heroLevelID]))) {
			umbrellaCloseMat.SetTexture ("_MainTex", umbrellaTexture);
		}

		// Level 0 has no cap prop; levels 1 and 2 create one under probCapPosit.
		if (heroLevelID != 0) {
			probCapObj = (GameObject)Instantiate (probPrefab, this.gameObject.transform.position, probPrefab.transform.rotation);
			probCapObj.transform.parent=probCapPosit.transform;
		}
	}
	
	private void Start ()
	{
		// The umbrellas are found by name in the whole scene. setStateArm depends on both entries,
		// so this must run before the first setStateArm call.
		arms [0] = GameObject.Find ("pilo_umbrella_close");
		arms [1] = GameObject.Find ("pilo_umbrella_open");
		setStateArm (ARM_CLOSE);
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
	
	public override void fireBullet ()
	{
		Util.print (className, "fireBullet::::"+attackPower);
		// Uses the target already chosen by the base class and searches no new one; nothing
		// happens if that target cannot be attacked any more.
		if (targetNpcController != null && targetNpcController.attackAvailable ()) {
			soundManager.playEffect (SoundManager.EF_28);
			// On a hit, a level-specific particle is shown, the enemy is put into STATE_HURT,
			// damaged, and a hurt particle is shown. On a miss, setHurt is still called, with an
			// extra argument of 1.
			if (checkFireBullet (levelInfo.Level, targetNpcController.getNpcLevel ())) {
				switch(heroLevelID){
				case 0:
					particleManager.createParticle (GameDataManager.PARTICLE_PILO01_SHOT, attackPositObj);
					break;
				case 1:
					particleManager.createParticle (GameDataManager.PARTICLE_PILO02_SHOT, attackPositObj);
					break;
				case 2:
					particleManager.createParticle (GameDataManager.PARTICLE_PILO03_SHOT, attackPositObj);
					break;
				}
				targetNpcController.setState (CharNpcController.STATE_HURT);
                targetNpcController.setHurt(levelInfo.Level, attackPower);
				particleManager.createParticle (GameDataManager.PARTICLE_CHICKEN_HURT, targetNpcController.topObj, targetNpcController.TypeID);
			} else {
                targetNpcController.setHurt(levelInfo.Level, attackPower, 1);
			}
			setStateArm (ARM_OPEN);
		}
	}

	/// <summary>
	/// Returns true when fireValue is at least a random number in 0..99. For example, with my level
	/// 3, enemy level 5 and indexGrowUp 2: 100 + (−2)×5 − 3×13 = 51, which hits 52 times in 100.
	/// Values of 99 or more always hit.
	/// </summary>
	public bool checkFireBullet (int mylevel,int otherlevel)
	{
		bool ret=false;
		int randomValue = Random.Range (0, 100);
		int fireValue = baseValue + (mylevel - otherlevel) *gapValue-(5-indexGrowUp)*13;
		if(fireValue>=randomValue){
			ret=true;
		}
		Util.print (className, "checkFireBullet::fireValue::"+fireValue+":ret:"+ret);
		return ret;
	}

	/// <summary>
	/// Called when the shot is over; it returns the umbrella to closed.
	/// </summary>
	public override void fireBulletComplet ()
	{
		setStateArm (ARM_CLOSE);
	}

	/// <summary>
	/// Exactly one of the two umbrella objects is active: index 0 is closed and index 1 is open.
	/// Any other value changes only stateArm.
	/// </summary>
	public void setStateArm (int indexArm)
	{
		stateArm = indexArm;
		switch (stateArm) {
		case ARM_CLOSE:
			arms [0].SetActiveRecursively (true);
			arms [1].SetActiveRecursively (false);
			break;
		case ARM_OPEN:
			arms [0].SetActiveRecursively (false);
			arms [1].SetActiveRecursively (true);
			break;
		}
	}
}
