using UnityEngine;

public class CharAppleController : CharNpcController {
	private const string className="CharAppleController";
	
	public GameObject attackPositObj;
	
	public GameObject [] frontSizePosit;

	/// <summary>
	/// Gets or sets the type ID.
	/// </summary>
	/// <value>The type ID.</value>
	public override int TypeID{
		get{return typeID;}
		set{
			base.TypeID = value;
			// typeID counts from 1, so frontSizePosit needs at least typeID entries and a typeID
			// of 0 throws. This runs after base.TypeID so it uses the new id.
			front.transform.position = frontSizePosit[typeID-1].transform.position;
		}
	}
	
	void Awake(){
		InitNpc();
		npcID=GameDataManager.NPC_ROTTEN_APPLE;

		charInfo=GameDataManager.getNpcInfo(GameDataManager.NPC_ROTTEN_APPLE);
	}
	
	void Start () {
		StartHero();
		setState(GameDataManager.STATE_NPC_MOVE);
	}

	/// <summary>
	/// Enables the npc.
	/// </summary>
	public override void enableNpc(){
		base.enableNpc ();
		setState(GameDataManager.STATE_NPC_MOVE);
	}

	/// <summary>
	/// Disables the npc.
	/// </summary>
	public override void disableNpc(){
		base.disableNpc ();
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Raises the late update event.
	/// </summary>
	void LateUpdate () {
		LateUpdateHero();
	}
	
	/// <summary>
	/// Sets the state.
	/// </summary>
	/// <param name="indexState">전이.</param>
	public override void setState(int indexState)
	{
		base.setState(indexState);
	}
		
	/// <summary>
	/// Fires the bullet.
	/// </summary>
	public override void fireBullet(){
		// Damage happens only when checkHero finds a target. The shard particle takes typeID at
		// the target's hurt point.
		if(checkHero ()){
			soundManager.playEffect(35);
			//파편
			particleManager.createParticle(GameDataManager.PARTICLE_APPLE_SHARD,heroList[targetHero].hurtPositObj,typeID);
			heroList[targetHero].setHurt(levelInfo.Level,levelInfo.Ap);
		}
	}
}
