/*
 * Flies one hero skill projectile along an upward-bowed arc to a ground spot near the target, then
 * damages NPCs around the landing x and removes itself. setInfo fixes the endpoints and the flight
 * time. setState(1) stamps startTime and chains to STATE_ON. LateUpdate's case 2 moves and tilts
 * the bullet until the time is up, and setState's case 4 does the damage, effects and deletion.
 */
using UnityEngine;

/// <summary>
/// 아브 스킬
/// </summary>
public class BulletAbu02Controller : BulletHeroController
{
	
	private const string className = "BulletAbu02Controller";
	
	public tk2dSpriteAnimator ani;
	
	private tk2dSprite sprite;

	/// <summary>
	/// Type 0 to 5 gives a uniform scale of 0.5 to 1.0 in 0.1 steps; any other value keeps the
	/// current scale. getSprite runs first so the sprite is cached even if Start has not run yet.
	/// </summary>
	public override int Type{
		get{ return type; }
		set{
			type = value;
			getSprite();
			switch(type){
			case 0:sprite.scale = new Vector3(0.5f,0.5f,0.5f);break;
			case 1:sprite.scale = new Vector3(0.6f,0.6f,0.6f);break;
			case 2:sprite.scale = new Vector3(0.7f,0.7f,0.7f);break;
			case 3:sprite.scale = new Vector3(0.8f,0.8f,0.8f);break;
			case 4:sprite.scale = new Vector3(0.9f,0.9f,0.9f);break;
			case 5:sprite.scale = new Vector3(1.0f,1.0f,1.0f);break;
			}
		}
	}
	
	private Vector3 targetPositStart;
	private Vector3 targetPositEnd;
	private Vector3 targetPositMiddle;
	private Vector3 moveDistance;
	private Vector3 centerPosit;
	private float startTime;
	
	private Vector3 riseRelCenter;
	private Vector3 setRelCenter;
	private float fracComplete;
	
	private float radian;
	
	private float journeyTime = 1.0F;		// 가는 시간
	private Vector3 rotateSpeed = new Vector3(0f,0f,-180f);
	private Vector3 rotateZero = new Vector3(0f,0f,0f);
	
	void Start () {
		getSprite();
		bulletID = 19;

		// Range and area come from friend info entry 16; setInfo swaps in entry 15's range when
		// this one is not positive.
		attackRange = GameDataManager.getFriendInfo(16).AttackRange;
 		attackArea = GameDataManager.getFriendInfo(16).AttackArea;
		
		moveSpeed = new Vector3(1.5f,0f,0f);

		StartBullet();
		
		Util.print(className, "attackRange:::" + attackRange);
	}
	
	public override void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue, float front, float back){
		base.setInfo(typeValue,startPosit,targetObjectValue,attackerLevelV,attackPowerValue, front, back);
		
		getSprite();
		
		targetPositStart = trans.position;	
        // Lands within half a unit of the target's x, on the ground line y = 0, keeping the
        // bullet's z; targetObject must be non-null here.
        targetPositEnd = new Vector3( targetObject.transform.position.x + Random.Range(-0.5F, 0.5F), 0F, trans.position.z );
		
		if(attackRange <= 0){
			attackRange = GameDataManager.getFriendInfo(15).AttackRange;
        }
		// Flight time is distance over attackRange, times 1.5: a 3-unit throw with attackRange 4.5
		// takes 3 / 4.5 * 1.5 = 1 second.
		journeyTime = ( targetPositEnd - targetPositStart ).magnitude / attackRange * 1.5f;
		
		Util.print(className, "journeyTime:::" + journeyTime + ":attackRange:" + attackRange);	
		
		ani.transform.eulerAngles = new Vector3(0f,0f,60f);
	}
	
	private void getSprite(){
		if(sprite == null){
			sprite = ani.GetComponent<tk2dSprite>();
		}
	}


	// Update is called once per frame
	 void Update () {
		
	}
	
	void LateUpdate(){
		
		switch(state){
		case 0:
			break;
		case 1:
			break;
		case 2:
			
			// The pivot sits 0.8 below the midpoint, so slerping the two offsets around it bows
			// the path above the straight line instead of along it.
			targetPositMiddle = (targetPositStart + targetPositEnd) * 0.5F;
        	targetPositMiddle -= new Vector3(0F, 0.8f, 0f);
        	riseRelCenter = targetPositStart - targetPositMiddle;
        	setRelCenter = targetPositEnd - targetPositMiddle;
        	
			// Vector3.Slerp clamps fracComplete to 1, so frames past journeyTime hold the bullet
			// at the end point.
			fracComplete = (Time.time - startTime) / journeyTime;
			trans.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);
			trans.position += targetPositMiddle;
			
			radian = 0;
			
			if(Time.time - startTime >= journeyTime){
				setState(STATE_END);
			}
			// Tilt phase: from the launch tilt of 60 degrees, turn clockwise at 180 / journeyTime
			// degrees per second. Once z wraps past zero, Unity reports nearly 360, which fails
			// the 91 check, so z snaps to 0. The next frame then falls through to aiming; the
			// return skips aiming until then.
			if(ani.transform.eulerAngles.z > 0f)
			{
				if(ani.transform.eulerAngles.z <= 91f)
				{
					ani.transform.Rotate(rotateSpeed/journeyTime*Time.deltaTime);
					
					if(ani.transform.eulerAngles.z >= 91f)
					{
						ani.transform.eulerAngles = rotateZero;
                    }
					return;
	            }
			}
			
			// Aim phase: Atan2's -180..180 result is mapped into 0..360 so it can be compared with
			// eulerAngles.z.
			radian= Mathf.Atan2(targetPositEnd.y-trans.position.y,targetPositEnd.x-trans.position.x); // 현재 위치에서 destPosition까지 각도를 구하여 radian에 전달
			float radians = radian*Mathf.Rad2Deg; // 라디안을 각도로 변환(+, 오른쪽, -, 왼쪽)
			if(radians<0) radians=360+radians;
			// More than 5 degrees off, keep turning but stop at 270; within 5 degrees, lock onto
			// the exact heading.
			if(Mathf.Abs(ani.transform.eulerAngles.z - radians) >= 5f)
			{
				ani.transform.Rotate(rotateSpeed/journeyTime*Time.deltaTime);
				
				if(ani.transform.eulerAngles.z <= 270f)
				{
					ani.transform.eulerAngles = new Vector3(0f,0f,270f);
                }
			}else
			{				
			    ani.transform.eulerAngles = new Vector3(0,0,radians);
			}
			
			break;
		case 3:
			break;
		case 4:
			break;
		}
		
	}
	public override void setState(int indexState){
		
		state = indexState;		
		
		switch(state){
		case 0:
			break;
		case 1:
			ani.transform.eulerAngles = new Vector3(0f,0f,60f);
			startTime = Time.time;
			
			particleManager.createParticle(GameDataManager.PARTICLE_ABU_SHOT,gameObject);
			
			setState(STATE_ON);
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			
			// Each NPC getTargetNpcList returns for attackArea around the landing x takes one hit
			// at factor 1 if it has a CharNpcController; a null or empty list skips damage.
			GameObject[] targetNpcList = enemyManager.getTargetNpcList(trans.position.x, attackArea, attackArea);
				
			if(targetNpcList != null && targetNpcList.Length > 0){
				CharNpcController npcController;
				for(int i=0;i<targetNpcList.Length;i++)
				{
					npcController = targetNpcList[i].GetComponent<CharNpcController>();
		            if(npcController != null)
		            {
						npcController.setHurt(attackerLevel,attackPower,1f);
					}
				}
			}
			soundManager.playEffect(SoundEffect.AbuBullet3Bomb);
			particleManager.createParticle(GameDataManager.PARTICLE_ABU_HURT,gameObject);
			
			bulletManager.deleteBulletHero(bulletID,trans);
			break;
		}
		
	}
	
	/// <summary>
	/// "1" goes to STATE_ON, "2" to STATE_END, and other numbers do nothing; non-numeric text makes
	/// int.Parse throw.
	/// </summary>
	public void itweenComplete(string index){
		int intIndex = int.Parse(index);
		switch(intIndex){
		case 1:
			setState(STATE_ON);
			break;
		case 2:
			setState(STATE_END);
			break;
		}
	}
}
