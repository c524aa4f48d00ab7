/*
 * Keeps, for each bullet id, a list of live bullets and a list of parked ones, with hero and NPC
 * bullets in separate prefab arrays and lists, all parented under one container that Start
 * creates. The create methods take a parked bullet when one exists and otherwise instantiate the
 * prefab, and the delete methods disable a live bullet and park it for reuse. The prefab arrays
 * are filled only by setState(STATE_LOADING), so that call must come before any bullet is created.
 */
using UnityEngine;
using System.Collections;

// the pools of the heroes' and the enemies' bullets
public class BulletManager : MonoBehaviour {

	private const string className = "BulletManager";

	public const string bulletPath = "bullet_list/";
	
	/// <summary>
	/// The state stays STATE_NONE until setState is first called, and STATE_ON does no work of its
	/// own.
	/// </summary>
	public const int STATE_NONE				= -1;
	public const int STATE_LOADING 			= 0;
	public const int STATE_ON 				= 1;
	public const int STATE_LOADING_END 		= 2;

	private GameObject bulletContainer;
	private GameObject[] bulletPrefabs;
	private GameObject[] bulletNpcPrefabs;
	/// <summary>
	/// Indexed by bullet id. Each slot holds the GameObjects of that id that are in flight (Enable)
	/// or parked for reuse (Disable), and an object sits in only one of the two at a time.
	/// </summary>
	private ArrayList[] bulletEnableArray;
	private ArrayList[] bulletDisableArray;
	private ArrayList[] bulletNpcEnableArray;
	private ArrayList[] bulletNpcDisableArray;

	private GameController gameController;

	private int state = STATE_NONE;

	// Use this for initialization
	void Start () {
		gameController = GameObject.Find("Game").GetComponent<GameController>();

		bulletContainer = new GameObject();
		bulletContainer.name = "bulletList";
		bulletContainer.transform.parent = GameObject.Find("Game").gameObject.transform;
		bulletContainer.transform.position = transform.position;

		// One list per id, sized by GameDataManager's counts. An id at or past its count throws
		// when it is used to index these arrays.
		bulletEnableArray = newArrays(GameDataManager.BULLET_NUM);
		bulletDisableArray = newArrays(GameDataManager.BULLET_NUM);
		bulletNpcEnableArray = newArrays(GameDataManager.BULLET_NPC_NUM);
		bulletNpcDisableArray = newArrays(GameDataManager.BULLET_NPC_NUM);
	}

	private ArrayList[] newArrays(int num)
	{
		ArrayList[] arrays = new ArrayList[num];
		for(int i = 0; i < arrays.Length; i++)
		{
			arrays[i] = new ArrayList();
		}
		return arrays;
	}

	private GameObject[] loadPrefabs(string[] names)
	{
		GameObject[] prefabs = new GameObject[names.Length];
		for(int i = 0; i < prefabs.Length; i++)
		{
			prefabs[i] = (GameObject)Resources.Load(bulletPath + names[i]);
		}
		return prefabs;
	}

	public void createBulletHero(int bulletid, int type, int attackerLevel, float attackPower, Vector3 startPosit, GameObject targetObj)
	{
		// Read before takeBullet, which removes the parked object it reuses. Only a reused bullet
		// gets enableBullet, and only after setInfo.
		bool reuse = bulletDisableArray[bulletid].Count > 0;
		BulletController bullet = takeBullet(bulletPrefabs, bulletEnableArray, bulletDisableArray, bulletid, startPosit);
		bullet.setInfo(type, startPosit, targetObj, attackerLevel, attackPower);
		if(reuse)
		{
			bullet.enableBullet();
		}
	}

	public void createBulletHero(int bulletid, int type, int attackerLevel, float attackPower, Vector3 startPosit, GameObject targetObj, float rangeFront, float rangeBack)
	{
		bool reuse = bulletDisableArray[bulletid].Count > 0;
		BulletController bullet = takeBullet(bulletPrefabs, bulletEnableArray, bulletDisableArray, bulletid, startPosit);
		bullet.setInfo(type, startPosit, targetObj, attackerLevel, attackPower, rangeFront, rangeBack);
		if(reuse)
		{
			bullet.enableBullet();
		}
	}

	public void createBulletNpc(int bulletid, int type, int attackerLevel, float attackPower, Vector3 startPosit, GameObject targetObj)
	{
		bool reuse = bulletNpcDisableArray[bulletid].Count > 0;
		BulletController bullet = takeBullet(bulletNpcPrefabs, bulletNpcEnableArray, bulletNpcDisableArray, bulletid, startPosit);
		bullet.setInfo(type, startPosit, targetObj, attackerLevel, attackPower);
		if(reuse)
		{
			bullet.enableBullet();
		}
	}

	// a pooled bullet of that id, or a new one (which starts itself)
	private BulletController takeBullet(GameObject[] prefabs, ArrayList[] enableArray, ArrayList[] disableArray, int bulletid, Vector3 startPosit)
	{
		GameObject obj;
		if(disableArray[bulletid].Count > 0)
		{
			// The oldest parked bullet (index 0) is reused. Only its position is reset, so it
			// keeps whatever rotation it last had.
			obj = (GameObject)disableArray[bulletid][0];
			disableArray[bulletid].RemoveAt(0);
			obj.transform.position = startPosit;
		}
		else
		{
			obj = (GameObject)Instantiate(prefabs[bulletid], startPosit, prefabs[bulletid].transform.rotation);
			obj.transform.parent = bulletContainer.transform;
		}
		enableArray[bulletid].Add(obj);
		return obj.GetComponent<BulletController>();
	}

	public void deleteBulletHero(int bulletid, Transform trans)
	{
		deleteBullet(bulletEnableArray, bulletDisableArray, bulletid, trans);
	}

	public void deleteBulletNpc(int bulletid, Transform trans)
	{
		deleteBullet(bulletNpcEnableArray, bulletNpcDisableArray, bulletid, trans);
	}

	private void deleteBullet(ArrayList[] enableArray, ArrayList[] disableArray, int bulletid, Transform trans)
	{
		// Scans the live list by Transform. A Transform that is not in this id's live list is
		// ignored, so deleting the same bullet a second time does nothing.
		Util.print(className, "bulletid:"+bulletid+":count:"+enableArray[bulletid].Count);
		for(int i = 0; i < enableArray[bulletid].Count; i++)
		{
			GameObject obj = (GameObject)enableArray[bulletid][i];
			if(obj.transform == trans)
			{
				obj.GetComponent<BulletController>().disableBullet();
				enableArray[bulletid].RemoveAt(i);
				disableArray[bulletid].Add(obj);
				// The break also matters because RemoveAt shifts every later entry down by one.
				break;
			}
		}
	}

	public void deleteBulletAll()
	{
		deleteBulletAll(bulletEnableArray, bulletDisableArray);
		deleteBulletAll(bulletNpcEnableArray, bulletNpcDisableArray);
	}

	private void deleteBulletAll(ArrayList[] enableArray, ArrayList[] disableArray)
	{
		for(int i = 0; i < enableArray.Length; i++)
		{
			foreach(GameObject obj in enableArray[i])
			{
				obj.GetComponent<BulletController>().disableBullet();
				disableArray[i].Add(obj);
			}
			// Cleared after the loop, since changing an ArrayList while a foreach walks it throws.
			enableArray[i].Clear();
		}
	}

	void LateUpdate()
	{
		// A load started by setState(STATE_LOADING) ends at the next LateUpdate, which moves to
		// STATE_LOADING_END and so calls GameController.loadingComplete.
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
			bulletPrefabs = loadPrefabs(GameDataManager.BULLET_NAME);
			bulletNpcPrefabs = loadPrefabs(GameDataManager.BULLET_NPC_NAME);
			break;
		case STATE_LOADING_END:
			gameController.loadingComplete();
			break;
		case STATE_ON:
			break;
		}
	}
}
