/*
 * A hero projectile that flies in an arc toward a point near its target and spins its sprite as it
 * travels. When it lands, it damages every NPC the enemy manager returns around the landing spot.
 * setInfo fixes the start point, the end point and the flight time. setState drives the lifecycle:
 * START records the time, spawns the flight particle and chains straight to FLY. LateUpdate moves
 * the bullet each frame until the flight time is up, then sets HIT. HIT deals damage, plays the
 * sound and effect, and hands the bullet back to the bullet manager.
 */
using UnityEngine;

public class BulletAbu01Controller : BulletHeroController {
	private const string className = "BulletAbu01Controller";

	private const int BULLET_STATE_NONE 		= 0;
	private const int BULLET_STATE_START 		= 1;
	private const int BULLET_STATE_FLY 			= 2;
	private const int BULLET_STATE_WAIT_LATER 	= 3;
	private const int BULLET_STATE_HIT 			= 4;

	private const int BULLET_HERO_ABU = 3;
	private const int FRIEND_ABU = 15;
	private const int PARTICLE_ABU_FLY = 31;
	private const int PARTICLE_ABU_HIT = 32;
	private const int SOUND_ABU_ATTACK = 38;

	private float journeyTime = 1f;

	public tk2dSpriteAnimator ani;
	private tk2dSprite sprite;

	/// <summary>
	/// The level sets the sprite size: 0 gives scale 0.5, and each step adds 0.1 up to 1.0 at 5.
	/// Any other value keeps the current scale. getSprite runs first so the setter works even
	/// before Start.
	/// </summary>
	public override int Type
	{
		set{ 
			type = value;
			getSprite();
			switch(type)
			{
			case 0:
				sprite.scale = new Vector3(0.5f,0.5f,0.5f);
				break;
			case 1:
				sprite.scale = new Vector3(0.6f,0.6f,0.6f);
				break;
			case 2:
				sprite.scale = new Vector3(0.7f,0.7f,0.7f);
				break;
			case 3:
				sprite.scale = new Vector3(0.8f,0.8f,0.8f);
				break;
			case 4:
				sprite.scale = new Vector3(0.9f,0.9f,0.9f);
				break;
			case 5:
				sprite.scale = new Vector3(1f,1f,1f);
				break;
			}
		}
		get{return type;}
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

	private Vector3 rotateSpeed = new Vector3(0,0,-180);

	private Vector3 rotateZero = new Vector3(0,0,0);

	// Use this for initialization
	void Start () {
		getSprite();
		bulletID = BULLET_HERO_ABU;
		attackRange = GameDataManager.getFriendInfo( FRIEND_ABU).AttackRange;
		attackArea = GameDataManager.getFriendInfo( FRIEND_ABU).AttackArea;
		moveSpeed = new Vector3(1.5f,0f,0f);
		StartBullet();

		Util.print(className, "attackRange:::"+attackRange);
	}

	public override void setInfo( int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue, float front, float back)
	{
		
		base.setInfo(typeValue, startPosit, targetObjectValue, attackerLevelV, attackPowerValue, front, back);
		getSprite();
		
		targetPositStart = trans.position;
		// The end point is at y = 0, at the target's x shifted by up to half a unit either way. It
		// keeps the bullet's own z, so the bullet stays at the same depth.
		targetPositEnd = new Vector3(targetObject.transform.position.x + Random.Range(-0.5f, 0.5f), 0f, trans.position.z);

		centerPosit = ((targetPositStart + targetPositEnd)*0.5f) + new Vector3(0, 1.5f, 0);

		// A range of zero or less is reloaded from the friend info, because the flight time below
		// divides by it.
		if(attackRange <= 0)
		{
			attackRange = GameDataManager.getFriendInfo(FRIEND_ABU).AttackRange;
		}
		// Flight time grows with distance. For example, 4 units at range 6 gives 4 / 6 * 1.5 = 1
		// second.
		journeyTime = (targetPositEnd - targetPositStart).magnitude / attackRange * 1.5f;
		Util.print(className, "journeyTime:::"+journeyTime+":attackRange:"+attackRange);
		ani.transform.eulerAngles = new Vector3(0, 0, 60);
	}

	private void getSprite()
	{
		if(sprite == null)
			sprite = ani.GetComponent<tk2dSprite>();
	}

	// Update is called once per frame
	void Update () {

	}

	void LateUpdate()
	{
		switch(state)
		{
		case BULLET_STATE_START:
			break;
		case BULLET_STATE_FLY:
		// The arc pivots on a point 0.8 below the midpoint of the two ends. Slerping the end
		// vectors relative to that point, then adding it back, bows the path upward instead of
		// along a straight line.
		targetPositMiddle = (targetPositStart + targetPositEnd)*0.5f;
		targetPositMiddle -= new Vector3(0, 0.8f, 0);
		riseRelCenter = targetPositStart - targetPositMiddle;
		setRelCenter = targetPositEnd - targetPositMiddle;

		// fracComplete runs from 0 to 1 over journeyTime. Vector3.Slerp clamps it, so the bullet
		// waits at the end point until HIT fires.
		fracComplete = (Time.time - startTime) / journeyTime;
		trans.position = Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);
		trans.position += targetPositMiddle;

			radian = 0;
			// This case keeps running in the frame HIT is set, but HIT has already returned the
			// bullet to the manager.
			if(Time.time - startTime >= journeyTime)
			{
				setState(BULLET_STATE_HIT);
			}

			// First rotation phase: the sprite turns clockwise from 60 degrees at 180 degrees per
			// journeyTime. Once the reported angle wraps past 0 to a value of 91 or more, it snaps
			// to exactly 0, and the next frame enters the aiming phase.
			if(ani.transform.eulerAngles.z > 0)
			{
				if(ani.transform.eulerAngles.z <= 91)
				{
					ani.transform.Rotate(rotateSpeed / journeyTime * Time.deltaTime);
					if(ani.transform.eulerAngles.z >= 91)
					{
						ani.transform.eulerAngles = rotateZero;
					}
					break;
				}
			}
			// Aiming phase: the heading to the end point is converted from radians to degrees, and
			// negatives are mapped into 0–360, so -45 becomes 315. While more than 5 degrees off,
			// the sprite keeps spinning but never below 270. Otherwise it snaps to the exact
			// heading.
			radian = Mathf.Atan2(targetPositEnd.y - trans.position.y, targetPositEnd.x - trans.position.x);
			float degree = radian * 57.29578f;
			if(degree <0)degree = 360 + degree;
			if(Mathf.Abs( ani.transform .eulerAngles.z - degree) >= 5)
			{
				ani.transform.Rotate(rotateSpeed / journeyTime * Time.deltaTime);
				if(ani.transform.eulerAngles.z <= 270)
				{
					ani.transform.eulerAngles = new Vector3(0, 0, 270);
				}

			}
			else
			{
				ani.transform.eulerAngles = new Vector3(0, 0, degree);
			}
			
			break;
		case BULLET_STATE_WAIT_LATER:
			break;
		case BULLET_STATE_HIT:

			break;
		}
	}

	public override void setState(int indexState)
	{
		state = indexState;

		switch(state)
		{
		case BULLET_STATE_NONE:
			break;
		case BULLET_STATE_START:
			ani.transform.eulerAngles = new Vector3(0, 0, 60);
			startTime = Time.time;
			particleManager.createParticle(PARTICLE_ABU_FLY, ani.gameObject);
			// START chains to FLY at once, so no frame ever runs with the bullet in START.
			setState(BULLET_STATE_FLY);
			break;
		case BULLET_STATE_FLY:
			break;
		case BULLET_STATE_WAIT_LATER:
			break;
		case BULLET_STATE_HIT:
			// attackArea is passed for both extents around the landing x. A null or empty result
			// skips damage, but the sound, the effect and the removal still happen.
			GameObject[] objs = enemyManager.getTargetNpcList(trans.position.x, attackArea, attackArea);
			if(objs != null && objs.Length > 0)
			{
				CharNpcController npcCC;
				for(int i =0; i < objs.Length; i ++)
				{
					npcCC = objs[i].GetComponent<CharNpcController>();
					if(npcCC != null)
						npcCC.setHurt(attackerLevel, attackPower, 1);
				}
			}
			soundManager.playEffect(SOUND_ABU_ATTACK);
			particleManager.createParticle(PARTICLE_ABU_HIT, gameObject);
			bulletManager.deleteBulletHero(bulletID, trans);

			break;
		}
	}

	/// <summary>
	/// Parses the finished step from the string parameter. int.Parse throws on text that is not a
	/// number, and ids other than START and FLY are ignored.
	/// </summary>
	public void itweenComplete(string index)
	{
		int id = int.Parse(index);
		switch(id)
		{
		case BULLET_STATE_START:
			setState(BULLET_STATE_FLY);
			break;
		case BULLET_STATE_FLY:
	
			setState(BULLET_STATE_HIT);
			break;
		}
	}

}
