/*
 * Controls the bottle enemy, which shares the base NPC loop but chooses its own target and shoots.
 * checkHero first confirms some hero is in front within AttackRange. It then prefers index 7 when
 * TOMMY_KNIGHT is selected and HERO_TS is in reach, then index 8 when HERO_TREE is in reach, and
 * otherwise a random attackable hero. fireBullet aims a type 0 bullet at that choice.
 */
using UnityEngine;

public class CharBottleController : CharNpcController {

	private const string className = "CharBottleController";
	
	public GameObject	attackPositObj;
	public GameObject[]   	frontSizePosit;
	
	// NPC에 의한 유혹 확률
	// 100보다 클 수도 있다!
	private int	attackPercent = 100;
	
	public override int TypeID {
		get {
			return typeID;
		}
		set {
			// The base setter runs first so typeID is set before indexing frontSizePosit[typeID -
			// 1]; typeID must start at 1.
			base.TypeID = value;
			
			// 프론트 사이즈 바꾸기
			front.transform.position = frontSizePosit[typeID - 1].transform.position;
		}
	}
	
	// Use this for initialization
	void Awake () {
	
		InitNpc();
		
		npcID = GameDataManager.NPC_BOTTLE;
		charInfo = GameDataManager.getNpcInfo(GameDataManager.NPC_BOTTLE);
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
	
	// find a enemy for attack
	// if not found, try to find enemy for attack	
	public override bool checkHero()
	{
		bool boolResult = false;
		
		targetHero = -1;
		
		float tempRange = charinfo.AttackRange;
		float myPosX = trans.position.x;
		float distX = 0;
		
		for(int i = 0; i < heroList.Length; i++)
		{
			distX = myPosX - heroList[i].transform.position.x;
			if(heroList[i].attackAvailable() && distX > 0 )
			{
				if(distX <= tempRange)
				{
					boolResult = true;
					// Stops at the first qualifying hero; this only confirms that someone is in
					// reach, the actual target is chosen below.
					break;
				}
			}
		}
		
		
		// 그 중에 몇 명이라도 있으면!
		if(boolResult)
		{
			
			// 탱커가 맨 앞에 있으면 여기로 와라!
			if(selectTommy == ShopController.TOMMY_KNIGHT)
			{
				Util.print(className, "selectTommy:KNIGHT:::");
				
				distX = myPosX - heroList[GameDataManager.HERO_TS].transform.position.x;
				if(heroList[GameDataManager.HERO_TS].attackAvailable() && distX > 0 )
				{
					if(distX <= tempRange)
					{
						// 야호! TOMMY KNIGHT 가 살아있나보다!
						int ran = UnityEngine.Random.Range(0, 100);
						// Range(0, 100) yields 0 to 99, so with attackPercent at 100 the index 7
						// choice always wins when the range checks pass, and any value above 100
						// acts the same.
						if(attackPercent > ran)
						{
							boolResult = true;
							targetHero = 7;
							return boolResult;
						}
					}
				}
			}

			
			
			
				
			// 아니라면 똥피하자
			distX = myPosX - heroList[GameDataManager.HERO_TREE].transform.position.x;
			if(heroList[GameDataManager.HERO_TREE].attackAvailable() && distX > 0 && distX <= tempRange)
			{
				if(distX <= tempRange)
				{
					boolResult = true;
					targetHero = 8;
				}
			}
			// 그게 아니라면 아무 놈이나 공격하자!
			else
			{
				// The fallback starts at a random index and wraps, skipping index 8; it checks
				// only attackAvailable, not distance or side, so it can pick a hero outside
				// AttackRange. If none is available, targetHero stays -1 while true is still
				// returned.
				int ran = UnityEngine.Random.Range(0, heroList.Length);
				for(int i = 0; i < heroList.Length; i++)
				{
					if(heroList[(i + ran) % heroList.Length].attackAvailable() && (i + ran) % heroList.Length != 8)
					{
						boolResult = true;
						targetHero = (i + ran) % heroList.Length;
						break;
					}
				}
			}
			

		}
		
		return boolResult;
	}
		
	public override void setState(int indexState)
	{
		state = indexState;
		
		switch(state)
		{
			case (STATE_NPC_IDLE):
				// Entering idle resets attackFlag and attackTime and turns the model back to yaw
				// 270.
				attackFlag = false;
				attackTime = 0f;
				
				// IDLE 스테이터스 엥글!
				aniObj.transform.eulerAngles = new Vector3(0, 270, 0);
				
				setStateAni(ANI_IDLE);
				break;
			
			case (STATE_NPC_ATTACKING):
				setStateAni(ANI_ATTACK); 
				break;
			
			case (STATE_NPC_HURT):
				hurtMoveTime = 0;
				hurtMoveFlag = true;
				setStateAni(ANI_HURT);
				
				break;
			
			case (STATE_NPC_DYING):
				setHurtPoison(false);
				setHurtBottom(false, null);
				
				setStateAni(ANI_HURT);
				
				break;
		}
	}
	
	public override void fireBullet()
	{
		Util.print(className, "fireBullet::::");
		// 벙커에 대한 예외처리!!!!!!!!!!!!!!!!!!!!!
		if(targetHero >= 0)
		{
			// Fires only when checkHero left a target; the bullet starts at attackPositObj's x and
			// y on the target's z, with typeID and AttackPower passed along.
			soundManager.playEffect(65);
			bulletManager.createBulletNpc(0, typeID, levelInfo.Level, 
				AttackPower, new Vector3(attackPositObj.transform.position.x, attackPositObj.transform.position.y, heroList[targetHero].gameObject.transform.position.z),
					heroList[targetHero].gameObject);
		}
	}
}
