/*
 * Controls the dung fly enemy on the base NPC loop; each attack re-checks for a hero and, on
 * finding one, plays a particle at attackPositObj and spawns a type 3 bullet.
 */
using UnityEngine;

public class CharDungController : CharNpcController {

	private const string className = "CharDungController";
	
	public GameObject[]		frontSizePosit;
	public GameObject 	attackPositObj;
	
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
		
		npcID = GameDataManager.NPC_DUNG_FLY;
		charInfo = GameDataManager.getNpcInfo(GameDataManager.NPC_DUNG_FLY);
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
			soundManager.playEffect(40);
			particleManager.createParticle(ParticleController.PARTICLE_DUNG, attackPositObj, typeID);
			// The bullet starts at the target's TopObj position rather than at the fly, so it
			// appears on the hero itself; variant 0 is passed instead of typeID.
			bulletManager.createBulletNpc(3, 0, levelInfo.Level, 
					AttackPower, heroList[targetHero].TopObj.transform.position, heroList[targetHero].gameObject);
		}
						
	}
}
