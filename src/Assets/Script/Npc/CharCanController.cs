/*
 * Controls the can enemy, a melee attacker that moves and fights through the base NPC loop. Its
 * TypeID setter moves the front marker to a per-type position. fireBullet re-runs checkHero and,
 * if a hero is in reach, hits it directly with levelInfo.Ap instead of spawning a bullet.
 */
using UnityEngine;

public class CharCanController : CharNpcController {

	private const string className = "CharCanController";

	public GameObject[]		frontSizePosit;
	
	public override int TypeID {
		get {
			return typeID;
		}
		set {
			// typeID must start at 1, since the front position is read at typeID - 1.
			base.TypeID = value;
			
			// 프론트 사이즈 바꾸기
			front.transform.position = frontSizePosit[typeID - 1].transform.position;
		}
	}
	
	// Use this for initialization
	void Awake () {
		
		InitNpc();
		
		npcID = GameDataManager.NPC_CAN;
		charInfo = GameDataManager.getNpcInfo(GameDataManager.NPC_CAN);
		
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
		if(checkHero())
		{
			soundManager.playEffect(33);
			particleManager.createParticle(ParticleController.PARTICLE_CAN, front, typeID);
			heroList[targetHero].setHurt(levelInfo.Level, 
										 levelInfo.Ap);
		}
				
	}
}
