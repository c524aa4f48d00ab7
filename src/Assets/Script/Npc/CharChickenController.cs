/*
 * Controls the rotten chicken enemy: when it attacks a hero that can stumble, a level-based roll
 * decides whether the hero is knocked into STATE_FAILED as well as hurt.
 */
using UnityEngine;

public class CharChickenController : CharNpcController {
	
	private const string className = "CharChickenController";
	
	// 기준치
	// 이 숫자가 높을 수록 돌의공격이 성공할 확률이 높아진다.
	private int baseValue = 50;
	/// <summary>
	/// Each level of difference between attacker and target shifts the success chance by 3 points.
	/// </summary>
	private const int gapValue = 3;

	public GameObject[]		frontSizePosit;
	
	
	public override int TypeID {
		get {
			return typeID;
		}
		set {
			base.TypeID = value;
			
			// 프론트 사이즈 바꾸기
			front.transform.position = frontSizePosit[typeID - 1].transform.position;
		}
	}
	
	// Use this for initialization
	void Awake () {
		
		InitNpc();
		
		npcID = GameDataManager.NPC_ROTTEN_CHICKEN;
		charInfo = GameDataManager.getNpcInfo(GameDataManager.NPC_ROTTEN_CHICKEN);
	}
	
	void Start () {
		
		StartHero();
		setState(STATE_NPC_IDLE);
		
	}
	
	public override void enableNpc()
	{
		base.enableNpc();
		setState(STATE_NPC_IDLE);
	}
	
	public override void disableNpc()
	{
		base.disableNpc();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void LateUpdate() 
	{
		LateUpdateHero();
	}
	
	public override void setState(int indexState)
	{
		base.setState(indexState);
	}
	
	public override void fireBullet()
	{
		// 돌의 공격 확률은 자신의 레벨과 상대의 레벨에 따른다.
		if(checkHero() && heroList[targetHero].stumbleAvailable())
		{
			soundManager.playEffect(39);
			// On success the stumble particle uses the target's growth index, and the hero fails
			// and takes attackPower; on a miss it still takes attackPower, with 1 passed as the
			// extra argument.
			if(checkFireBullet(levelInfo.Level, heroList[targetHero].LEVELInfo.Level))
			{
				particleManager.createParticle(ParticleController.PARTICLE_CHICKEN1_STUMBLE, heroList[targetHero].TopObj, heroList[targetHero].IndexGrowUp);
				heroList[targetHero].setState(CharHeroController.STATE_FAILED);
				heroList[targetHero].setHurt(levelInfo.Level, attackPower);
			}
			else
			{
				heroList[targetHero].setHurt(levelInfo.Level, attackPower, 1);
			}
		}
		
	}
	
	/// <summary>
	/// Chance is 50 + (mylevel - otherlevel) * 3 against a roll of 0 to 99, with equality counting
	/// as success. Level 5 against 3 gives 56, succeeding on rolls 0 to 56, 57 in 100; a difference
	/// of -17 or lower never succeeds, and +17 or more always does.
	/// </summary>
	public bool checkFireBullet(int mylevel, int otherlevel)
	{
		bool boolResult = false;
		
		int randomBase = UnityEngine.Random.Range(0, 100);
		int bulletBase = baseValue + (mylevel - otherlevel) * gapValue;
		
		if(bulletBase >= randomBase)
		{
			boolResult = true;
		}
		
		return boolResult;
	}	
}
