/*
 * Lobs a bullet along an arc from its launch point to a target's x at height 0, or to attackRange
 * ahead at height 0 if it has no target, and poisons every npc in attackArea on landing. setInfo
 * fixes the end point and a flight time equal to distance divided by attackRange. setState(1)
 * records startTime and switches to STATE_ON. From then on LateUpdate moves the bullet by
 * spherical interpolation around a point below the midpoint and turns the sprite, until the flight
 * time runs out and STATE_END fires. setState keeps its own state field, does not call the base
 * class, and removes the bullet itself in state 4.
 */
using UnityEngine;

public class BulletZombieController : BulletHeroController
{
	private const string className = "BulletZombieController";
	private Vector3		targetPositStart;
	private Vector3		targetPositEnd;
	private Vector3		targetPositMiddle;
	private Vector3		moveDistance;
	private Vector3		centerPosit;
	private float		startTime;
	/// <summary>
	/// Flight duration in seconds. setInfo overwrites it with the distance divided by attackRange,
	/// so a full-range shot takes 1 s.
	/// </summary>
	private float		journeyTime = 1;
	/// <summary>
	/// Turning rate of -180 degrees per second, divided by journeyTime before use, so shorter
	/// flights turn faster.
	/// </summary>
	private Vector3 	rotateSpeed= new Vector3(0f,0f, -180);
	private Vector3 	rotateZero= new Vector3(0f,0f, 0);

	private Vector3		riseRelCenter;
	private Vector3		setRelCenter;
	private float 		fracComplete;
	private float   	radian;

	private float StartPointX;
	private float StartPointY;
	/// <summary>
	/// Bezier end and control defaults; setState(1) overwrites all of them except ControlPointY,
	/// which keeps 1.
	/// </summary>
	private float EndPointX = 50;
	private float EndPointY;
	
	private float ControlPointX = 1;
	private float ControlPointY = 1;
	
	private float CurveX;
	private float CurveY;
	private float BezierTime;

	void Start () {
		bulletID = 11;
		attackRange = GameDataManager.getTommyInfo (3).AttackRange;
		attackArea = GameDataManager.getTommyInfo (3).AttackArea;
		moveSpeed = new Vector3(1.5f, 0, 0);

		StartBullet();
		
		Util.print (className, "attackRange:::" + attackRange);
	}

	public override void setInfo (int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue,float front,float back)
	{
		base.setInfo(typeValue,startPosit,targetObjectValue,attackerLevelV,attackPowerValue,front,back);
		// The start is read after base.setInfo, so it reflects any position the base class set.
		targetPositStart=trans.position;
		if(attackRange<=0)
		{
			attackRange=GameDataManager.getTommyInfo(3).AttackRange;
		}
		// The landing point uses the target's current x but y 0, so the arc always comes down to
		// ground height.
		targetPositEnd= targetObject!=null?new Vector3(targetObject.transform.position.x,0,trans.position.z):new Vector3(targetPositStart.x+attackRange,0,targetPositStart.z);
		
		Util.print (className,"targetPositEnd:::"+targetPositEnd.ToString());
		
		centerPosit=(targetPositStart+targetPositEnd)*0.5f + new Vector3(0f,1.5f,0);
		
		if(attackRange<=0)
		{
			attackRange=GameDataManager.getTommyInfo(3).AttackRange;
		}
		// Speed is one attackRange per second. For example, a target 2 units away with a range of
		// 4 gives a 0.5 s flight.
		journeyTime=(targetPositEnd-targetPositStart).magnitude/attackRange;
		Util.print (className,"journeyTime:::"+journeyTime+":attackRange:"+attackRange);
		
		// Starts the sprite at 90 degrees; setState(1) later sets 30.
		transform.eulerAngles=new Vector3(0,0, 90);
	}

	// Update is called once per frame
	void Update () {
	}

	void LateUpdate()
	{
		switch (state) {
		case 1:								//star
			break;
		case 2:		//attack
			
			// The pivot sits 0.8 below the midpoint. Slerping the two offset vectors around it
			// rotates and rescales them, so the path bows upward between start and end.
			targetPositMiddle=(targetPositStart+targetPositEnd)*0.5f;
			targetPositMiddle-=new Vector3(0,0.8f,0);
			
			riseRelCenter = targetPositStart - targetPositMiddle;
			setRelCenter = targetPositEnd - targetPositMiddle;
			// fracComplete runs from 0 to 1 over journeyTime; Slerp clamps values past 1, so the
			// bullet rests at the end point in the frame STATE_END is set.
			fracComplete = (Time.time - startTime) / journeyTime;
			trans.position=Vector3.Slerp(riseRelCenter, setRelCenter, fracComplete);
			trans.position=trans.position+targetPositMiddle;
			radian=0;
			if((Time.time - startTime)>=journeyTime)
			{
				setState(STATE_END);
			}
			// First phase: from 30 degrees the sprite turns down toward 0. Wrapping past 0 reads
			// as about 359, which is 91 or more, so it snaps to exactly 0 and the aiming code
			// takes over on later frames.
			if(trans.eulerAngles.z>0)
			{
				if(trans.eulerAngles.z<=91)
				{
					transform.Rotate(rotateSpeed/journeyTime*Time.deltaTime);
					if(trans.eulerAngles.z>=91)
					{
						trans.eulerAngles=rotateZero;
					}
					break;
				}
			}
			// Angle toward the landing point, converted with 180/π; negative results are moved
			// into 0 to 360 to match eulerAngles.
			radian=Mathf.Atan2(targetPositEnd.y-trans.position.y,targetPositEnd.x-trans.position.x);

			float turnZ=radian*57.29578f;
			if(turnZ<0)
			{
				turnZ=360+turnZ;			//옆으로 돌았을경우
			}
			// While more than 5 degrees off, the sprite keeps turning and is held at no less than
			// 270; within 5 degrees it locks onto the aim angle.
			if(Mathf.Abs(trans.eulerAngles.z-turnZ)>=5)
			{
				transform.Rotate(rotateSpeed/journeyTime*Time.deltaTime);
				if(trans.eulerAngles.z<=270)
				{
					trans.eulerAngles=new Vector3(0,0,270);
				}

			}
			else
			{
				trans.eulerAngles=new Vector3(0,0,turnZ);
			}
			break;
		case 3:	break;
		case 4:						//remove
			break;
		}
	}
	
	/// <summary>
	/// Quadratic Bezier over exactly one second: point = (1-t)²·start + 2t(1-t)·control + t²·end.
	/// For example, at t = 0.5 the x value is 0.25·start + 0.5·control + 0.25·end. Reaching t ≥ 1
	/// resets t and ends the bullet.
	/// </summary>
	public void	updateMove()
	{
		BezierTime+=Time.deltaTime;
		
		if(BezierTime>=1)
		{
			BezierTime = 0;
			setState(STATE_END);
		}
		
		CurveX = (1f - BezierTime) * (1f - BezierTime) * StartPointX + 2f * BezierTime * (1f - BezierTime) * ControlPointX + BezierTime * BezierTime * EndPointX;
		CurveY = (1f - BezierTime) * (1f - BezierTime) * StartPointY + 2f * BezierTime * (1f - BezierTime) * ControlPointY + BezierTime * BezierTime * EndPointY;
		
		transform.position = new Vector3(CurveX, CurveY, transform.position.z);
	}

	//----------------------------------------------------------------------
	//
	//
	//		s e t S t a t e
	//
	//
	//---------------------------------------------------------------------
	public override void setState(int indexState) {

		// state is assigned before the switch, because this override never calls the base
		// setState.
		state=indexState;

		switch (state) {
		case 0:
			break;
		case 1:
			StartPointX=trans.position.x;
			StartPointY=trans.position.y;

			if(targetObject !=null)
			{
				EndPointX = targetObject.transform.position.x;
				EndPointY = targetObject.transform.position.y;
				// With a target the control x is half the start-to-end difference; without one it
				// is half the range, and the end drops 0.1 below the start.
				ControlPointX=(EndPointX-StartPointX)/2;				
			}
			else
			{
				EndPointX = StartPointX+attackRange;
				ControlPointX=attackRange/2;				
				EndPointY = StartPointY-0.1f;
			}
			trans.eulerAngles=new Vector3(0,0,30f);
			// Time.time is recorded here, so LateUpdate's progress counts from entry into state 1.
			startTime=Time.time;
			// Moves straight on to flight; the nested call records the new state before this case
			// finishes.
			setState(STATE_ON);
			break;
		case 2:
			break;
		case 3:
			
			break;
		case 4:						//remove
			
			soundManager.playEffect(37);
			// Area damage centred on the landing x, with attackArea passed as both extents; every
			// npc with a controller is poisoned.
			GameObject[] npcList=enemyManager.getTargetNpcList(trans.position.x,attackArea,attackArea);
			if(npcList!=null && npcList.Length>0)
			{
				CharNpcController npcController;
				for(int i=0;i<npcList.Length;i++)
				{
					npcController=npcList[i].GetComponent<CharNpcController>();
					if(npcController!=null)
					{
						npcController.setHurtPoison(true,attackerLevel,attackPower);
					}
				}
			}
			particleManager.createParticle(GameDataManager.PARTICLE_ZOMBIE_HURT,gameObject);

			// The bullet is handed back to the manager here, since the base setState is never
			// reached.
			bulletManager.deleteBulletHero(bulletID,trans);
			break;
		}
	}

	public void	itweenComplete(string index)
	{
		// int.Parse throws FormatException for a non-numeric string. Index 1 starts flight, 2 ends
		// it, and any other number is ignored.
		int	indexInt=int.Parse(index);
		switch (indexInt) {
		case 1:
			setState(STATE_ON);
			break;
		case 2:
			setState(STATE_END);
			break;
		default:
			break;
		}
	}
}
