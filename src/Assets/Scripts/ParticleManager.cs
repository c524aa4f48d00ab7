/*
 * Keeps a pool of particle objects for each particle id. createParticle reuses a parked instance
 * of that id if there is one, and otherwise instantiates the prefab loaded in Start under a shared
 * container. deleteParticle finds an active instance by its transform, disables it and parks it
 * for reuse. An id indexes the 48 prefab slots and both pool arrays, so it must be from 0 to 47. A
 * separate small state machine tells the GameController that loading is complete one frame after
 * the state is set to loading.
 */
using UnityEngine;
using System.Collections;

public class ParticleManager : MonoBehaviour {

	private const string className = "ParticleManager";

	public const string particlePath = "particle_list/";
	
	public const int STATE_NONE				= -1;
	public const int STATE_LOADING 			= 0;
	public const int STATE_ON 				= 1;
	public const int STATE_LOADING_END 		= 2;

	private const int PARTICLE_NUM = 48;

	private GameObject particleContainer;
	private GameObject[] particlePrefabs;
	private ArrayList[] particleEnableArray;
	private ArrayList[] particleDisableArray;

	private GameController gameController;

	private int state = STATE_NONE; 
	private bool firstFlag = true;
	
	// Use this for initialization
	void Start () {
		gameController = GameObject.Find("Game").GetComponent<GameController>();

		particleContainer = new GameObject();
		particleContainer.name = "particleList";
		particleContainer.transform.parent = GameObject.Find("Game").gameObject.transform;
		particleContainer.transform.position = transform.position;

		particleEnableArray = new ArrayList[PARTICLE_NUM];
		particleDisableArray = new ArrayList[PARTICLE_NUM];
		
		for(int i =0; i < particleEnableArray.Length; i ++)
		{
			particleEnableArray[i] = new ArrayList();
			particleDisableArray[i] = new ArrayList();
		}
		
		particlePrefabs = new GameObject[PARTICLE_NUM];
		for(int i =0; i < particlePrefabs.Length; i ++)
		{
			// Prefabs are loaded from the "particle_list/" resources by their index in
			// GameDataManager.PARTICLE_NAME.
			particlePrefabs[i] = (GameObject) Resources.Load(particlePath +  GameDataManager.PARTICLE_NAME[i]);
		}
	}
	
	public void createParticle( int particleid, GameObject targetObj)
	{
		createParticle(particleid, targetObj, 0);
	}
	
	public void createParticle( int particleid, GameObject targetObj, int type)
	{
		GameObject obj = null;
		ParticleCommon particleCommon;
		bool reused = false;
		// The first parked instance with a matching ParticleID moves to the enabled list, takes
		// the new target and is re-enabled. The loop breaks right after RemoveAt, so the shifted
		// indices never matter.
		for(int i =0; i < particleDisableArray[particleid].Count; i ++)
		{
			obj = (GameObject)particleDisableArray[particleid][i];
			particleCommon = obj.GetComponent<ParticleCommon>();
			if(particleCommon.ParticleID == particleid)
			{
				particleEnableArray[particleid].Add(obj);
				particleCommon.setInfo(targetObj, type);
				particleDisableArray[particleid].RemoveAt(i);
				
				particleCommon.enableParticle();
				
				reused = true;
				break;
			}
		}
		Util.print(className, "createParticle:"+particleid+":reuse:"+reused);
		if(reused)
		{
			return;
		}
		// A new instance starts at the target's position with the prefab's rotation.
		obj = (GameObject)Instantiate(particlePrefabs[particleid], targetObj.transform.position, particlePrefabs[particleid].transform.rotation);
		obj.transform.parent = particleContainer.transform;
		
		particleCommon = obj.GetComponent<ParticleCommon>();
		particleCommon.setInfo(targetObj, type);
		
		particleEnableArray[particleid].Add(obj);
	}
	
	public void deleteParticle( int particleid, Transform trans)
	{
		GameObject obj = null;
		Util.print(className, "particleid:"+particleid+":count:"+particleEnableArray[particleid].Count);
		for(int i =0; i < particleEnableArray[particleid].Count; i ++)
		{
			obj = (GameObject)particleEnableArray[particleid][i];
			// Instances are matched by transform identity. A transform that is not in the active
			// list changes nothing.
			if(obj.transform == trans)
			{
				ParticleCommon particleCommon = obj.GetComponent<ParticleCommon>();
				particleCommon.disableParticle();
				
				particleEnableArray[particleid].RemoveAt(i);
				particleDisableArray[particleid].Add( obj);
				break;
			}
		}
		
	}

	void LateUpdate()
	{
		// Once another object sets STATE_LOADING, the next LateUpdate moves to LOADING_END. That
		// calls loadingComplete only once, because the state then leaves LOADING.
		if(state == STATE_LOADING)
		{
			setState(STATE_LOADING_END);
		}
	}

	public void setState(int indexState)
	{
		state = indexState;

		switch(state)
		{
		case STATE_LOADING:
			break;
		case STATE_LOADING_END:
			gameController.loadingComplete();
			break;
		case STATE_ON:

			break;
		}
	}
}
