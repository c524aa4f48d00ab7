/*
 * Throws one boss projectile on a ballistic arc with a random launch angle and speed. On reaching
 * the ground line, it damages the heroes whose x lies near the landing point before the bullet
 * manager deletes it. setInfo rolls the angle and speed and resets the flight clock. setState(1)
 * resets the clock again, sets the rotation to 270 degrees and chains to STATE_ON. LateUpdate's
 * case 2 spins the sprite and advances the arc until y drops to 0, then requests STATE_END.
 */
using UnityEngine;


/// <summary>
/// 보스 스킬
/// </summary>
public class BulletBossAppleController : BulletNpcController
{
	
	private const string className = "BulletBossAppleController";

	
	/// <summary>
	/// Bullet Animation 오브젝트
	/// </summary>
	public tk2dSprite bulletSprite;
	
	
	private Vector3 targetPositStart;
	private Vector3 targetPositEnd;
	private Vector3 targetPositMiddle;
	private Vector3 moveDistance;
	private Vector3 centerPosit;
	private float startTime;
	
	private float time;
	
	private Vector3 riseRelCenter;
	private Vector3 setRelCenter;
	private float fracComplete;
	
	private float radian;
	
	private float journeyTime = 1.0F;		// 가는 시간
	
	private float attackAreaFront = 0.1f;
	private float attackAreaBack = 0.1f;
	private Vector3 rotateSpriteSpeed = new Vector3(0f,0f,360f);
	
	private float gravity = 1.8f;
	private float angle = 135f;
	private float speed = 1f;
	
	private Vector3 rotateSpeed = new Vector3(0f,0f,180f);
	
	void Start () {
		
		bulletID = 7;
		// Range is half of NPC info entry 9's range; the front and back hit extents both equal
		// that entry's AttackArea.
		attackRange = GameDataManager.getNpcInfo(9).AttackRange/2f;
		attackAreaFront = GameDataManager.getNpcInfo(9).AttackArea;
		attackAreaBack = attackAreaFront;
		moveSpeed = new Vector3(1.5f,0f,0f);

		StartBullet();
		
		Util.print(className, "attackRange:::" + attackRange);
		
	}
	
	public override void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue){
		base.setInfo(typeValue,startPosit,targetObjectValue,attackerLevelV,attackPowerValue);
		
		targetPositStart = trans.position;	
		if(targetObject != null){
			 targetPositEnd = targetObject.transform.position;
		}else{
			float range = GameDataManager.getNpcInfo(9).AttackRange;
        	targetPositEnd = new Vector3( targetPositStart.x - Random.Range(0.5F, range), 0F, trans.position.z );
        }
        centerPosit = (targetPositStart + targetPositEnd) * 0.5F + new Vector3(0F, 1.5F, 0F);
		
		if(attackRange <= 0){
			attackRange = GameDataManager.getNpcInfo(9).AttackRange/2f;
        }
		journeyTime = ( targetPositEnd - targetPositStart ).magnitude / attackRange;
		
		Util.print(className, "journeyTime:::" + journeyTime + ":attackRange:" + attackRange);	
		
		// Angles between 90 and 135 degrees give a horizontal velocity from zero down to about
		// -0.71 * speed, so the arc goes straight up or leftward, never right.
		angle = Random.Range(90f,135f);
		speed = Random.Range(1f,2.5f);
		
		time = 0f;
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
			
			bulletSprite.transform.Rotate(rotateSpriteSpeed * Time.deltaTime);
			
			time += Time.deltaTime;
			
			// Projectile motion from the start point: x = x0 + v cos(a) t and y = y0 + v sin(a) t
			// - 0.9 t². With a = 90, v = 2 and y0 = 1, y reaches 0 at about t = 2.64 seconds.
			float newX = targetPositStart.x+speed*Mathf.Cos(angle*Mathf.Deg2Rad)*time;
			float newY = targetPositStart.y+speed*Mathf.Sin(angle*Mathf.Deg2Rad)*time-(gravity/2)*Mathf.Pow(time,2);
			
			trans.position = new Vector3(newX,newY,targetPositStart.z);
			
			// Ground is y = 0; once the arc dips to or below it, the bullet ends.
			if(newY <= 0f){
				setState(STATE_END);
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
			time = 0f;
			trans.eulerAngles = new Vector3(0f,0f,270f);
			startTime = Time.time;
			setState(STATE_ON);
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			CharHeroController[] herosList = heroController.getHerosListAll();
			
			if(herosList != null && herosList.Length > 0){
				CharHeroController hero; 
				for(int i=0;i<herosList.Length;i++)
				{
					hero = herosList[i];
		            if(hero != null)
		            {
						// Heroes with x in [x - attackAreaFront, x + attackAreaBack] around the
						// landing point are hurt once; null entries are skipped.
						if(hero.Trans.position.x >= trans.position.x-attackAreaFront){
							if(hero.Trans.position.x <= trans.position.x+attackAreaBack)
							{
								hero.setHurt(attackerLevel,attackPower);
							}
						}
					}
				}
			}
			
			particleManager.createParticle(GameDataManager.PARTICLE_BOTTLE_HURT,gameObject);
			
			bulletManager.deleteBulletNpc(bulletID,trans);
			break;
		}
		
	}
	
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
