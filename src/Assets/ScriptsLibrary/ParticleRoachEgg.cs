/*
 * Throws a spinning egg from an NPC and spawns a new enemy where it lands. setInfo places the
 * effect just above the target, keeps that target's CharNpcController and precomputes two
 * three-point arcs for an iTween path. Entering ON picks a random launch angle and speed, and
 * LateUpdate moves the egg along a curve that falls with the fourth power of time until it reaches
 * y = 0. END then asks EnemyManager to create an NPC at the landing point with the thrower's
 * level, and removes the effect.
 */
using UnityEngine;

public class ParticleRoachEgg: ParticleCommon
{
	private const string className = "GameDataManager";
	public tk2dSprite shot;
	private const float PlayTimeMax = 0.2f;
	
	private float playTime;
	private Color32 baseColor;	
	private Vector3 baseScale;	
	
	/// <summary>
	/// Looked up from the Game object in Start or setInfo, whichever runs first while it is still
	/// null.
	/// </summary>
	private EnemyManager enemyManager = null;
	private Vector3 npcLinePosit;
	
	private CharNpcController npc;
	
	private const int STEP1 = 0;	
	private const int STEP2 = 1;
	
	private Transform shotTrans;
	private float time;
	/// <summary>
	/// Filled by setInfo: index 0 is the start, 2 the end, and 1 the bend between them.
	/// </summary>
	private Vector3[] eggUpPath = new Vector3[3];
	private Vector3[] eggDownPath = new Vector3[3];
	private Vector3 rotateSpeed = new Vector3(0,0,720);
	private float gravity = 1.8f;
	Vector3 targetPositStart;
	Transform trans;	
	private float angle = 135f;	
	private float speed = 0.2f;	
	
	private void Start()
	{
		shotTrans = shot.transform;
		trans = transform;
		
		if(enemyManager == null)
		{
			getEnemyManager();
			npcLinePosit = enemyManager.getLinesPosit(0);
		}
		
		baseScale = shot.scale;
		baseColor = shot.color;
		
		particleID = PARTICLE_ID.ParticleRoachEgg;
		
		StartParticle();
	}
	
	public void getEnemyManager()
	{
		enemyManager = GameObject.Find ("Game").GetComponent<EnemyManager>();
	}
	
	public override void setInfo(GameObject targetObjectValue, int type)
	{
		// trans and enemyManager are fetched here when still unset, so setInfo works even if it is
		// called before Start.
		if(trans == null)
		{
			trans = transform;
		}
		targetObject = targetObjectValue;
		npc = targetObject.GetComponent<CharNpcController>();
		
		if(npc != null)
			transform.position = targetObject.transform.position + new Vector3(0,0.2f,0.2f);			
		else
			transform.position = targetObject.transform.position+ new Vector3(0,0.2f,0.2f);
			
			
		if(enemyManager == null)
		{
			getEnemyManager();
			npcLinePosit = enemyManager.getLinesPosit(0);
		}
		// A coin flip chooses whether the arc heads toward negative or positive x. Example, left
		// branch from (0,0) with x offset 0.2 and lift 0.3: up path (0,0), (-0.1,0.2), (-0.2,0.3);
		// down path (-0.2,0.3), (-0.25,0.2), (-0.3,0).
		if(Random.Range(0,2) == 0)
		{
			eggUpPath[0] = new Vector3(transform.position.x, transform.position.y, npcLinePosit.z);	
			eggUpPath[2] = new Vector3(transform.position.x - Random.Range(0.1f,0.4f), transform.position.y+Random.Range(0.3f,0.4f),npcLinePosit.z);	
			eggUpPath[1] = new Vector3(transform.position.x - Mathf.Abs(eggUpPath[0].x - eggUpPath[2].x)/2, transform.position.y+Mathf.Abs(eggUpPath[0].y - eggUpPath[2].y)*2.0f/3.0f, npcLinePosit.z);	
		
			eggDownPath[0] = eggUpPath[2];	
			// The descent covers half the ascent's horizontal distance and returns to the starting
			// height, bending at a quarter of that distance and at the up path's middle height.
			eggDownPath[2] = new Vector3(eggDownPath[0].x - Mathf.Abs(eggUpPath[0].x - eggUpPath[2].x)/2, transform.position.y, npcLinePosit.z);	
			eggDownPath[1] = new Vector3(eggDownPath[0].x - Mathf.Abs(eggUpPath[0].x - eggUpPath[2].x)/4, eggUpPath[1].y, npcLinePosit.z);	
		}
		else
		{
			eggUpPath[0] = new Vector3(transform.position.x, transform.position.y, npcLinePosit.z);	
			eggUpPath[2] = new Vector3(transform.position.x + Random.Range(0.1f,0.4f), transform.position.y+Random.Range(0.3f,0.4f),npcLinePosit.z);	
			eggUpPath[1] = new Vector3(transform.position.x + Mathf.Abs(eggUpPath[0].x - eggUpPath[2].x)/2, transform.position.y+Mathf.Abs(eggUpPath[0].y - eggUpPath[2].y)*2.0f/3.0f, npcLinePosit.z);	
		
			eggDownPath[0] = eggUpPath[2];	
			eggDownPath[2] = new Vector3(eggDownPath[0].x + Mathf.Abs(eggUpPath[0].x - eggUpPath[2].x)/2, transform.position.y, npcLinePosit.z);	
			eggDownPath[1] = new Vector3(eggDownPath[0].x + Mathf.Abs(eggUpPath[0].x - eggUpPath[2].x)/4, eggUpPath[1].y, npcLinePosit.z);	
		}
			
		Type = type;
		
		
		// LateUpdate measures its motion from this offset position, so the throw starts 0.2 above
		// the target.
		targetPositStart = transform.position;
	}

	void LateUpdate()
	{
		switch(state)
		{
		case STATE_START:
			break;
		case STATE_ON:
			shotTrans.Rotate(rotateSpeed* Time.deltaTime);
			time+=Time.deltaTime;
			// Horizontal motion is linear in time, and the vertical term subtracts gravity × t⁴,
			// so the fall is gentle at first and steep later. Example: start y 0.2, angle 105°,
			// speed 0.5 gives y ≈ 0.2 + 0.483t − 1.8t⁴, which reaches 0 near t = 0.75 s after
			// moving about 0.1 left.
			float valX = targetPositStart.x+speed*Mathf.Cos(angle*Mathf.Deg2Rad)*time ;
			float valY = targetPositStart.y+speed*Mathf.Sin(angle*Mathf.Deg2Rad)*time -gravity*Mathf.Pow(time,4);
			trans.position = new Vector3( valX, valY, targetPositStart.z);
			// Landing is tested against world y = 0, and the egg is snapped onto that line before
			// END spawns the enemy there.
			if(valY <= 0	)
			{
				trans.position = new Vector3( valX, 0, targetPositStart.z);
				setState(STATE_END);
			}
			break;
		case STATE_COMPLETE:
			break;
		case STATE_END:
			break;
		}
	}	

	public override void setState(int indexState)
	{
		state = indexState;
		
		switch(state)
		{
		case STATE_INIT:
			setState(STATE_ON);
			break;
		case STATE_START:
			break;
		case STATE_ON:
			time = 0;
			// Angles from 100° to 110° send the egg toward negative x (cosine below zero), and 70°
			// to 80° toward positive x. Speed is 0.4 to 0.6 either way, replacing the field
			// defaults.
			if(Random.Range(0,2) == 0)	
			{
				angle = Random.Range(110f-10f,110f);	
			speed = Random.Range(0.4f,0.6f);								
			}
			else
			{
				angle = Random.Range(70f,70f+10f);
							speed = Random.Range(0.4f,0.6f);
			}
			break;
		case STATE_COMPLETE:
			break;
		case STATE_END:
			// npc.LEVELInfo is read here, so the effect must have been given a target that carries
			// a CharNpcController. The new NPC takes the thrower's level and this effect's current
			// position.
			enemyManager.createNpc(0,8,0,npc.LEVELInfo.Level, true, gameObject.transform.position);
			particleManager.deleteParticle(particleID, transform);			
			
			break;
		}	
	}

	public void moveComplete(string index){

		Util.print(className, "moveComplete()" + index);
		// Index 0 means the up path finished, so the down path is tweened next with callback index
		// 1. Index 1 ends the effect and spawns the NPC, and other values are ignored.
		int step = int.Parse(index);
		switch (step) {
		case 0:
			iTween.MoveTo(gameObject, iTween.Hash("path", eggDownPath, "easeType", "easeInQuad", "time", Random.Range(0.5f, 0.7f), "delay", 0, "oncompletetarget", gameObject, "onComplete", "moveComplete", "onCompleteParams", 1+""));
			break;
		case 1:
			
					setState(STATE_END);
			
			break;
		}
	}

}
