/*
 * Drives one collectible item through a simple state machine. On start it flies out from its start
 * position in a randomly tilted arc and lands on y = 0. It then spins and bobs in place until the
 * character's magnet point comes within reach horizontally, and is pulled to that point and
 * scored. If the magnet point never comes within reach, it is removed after ten seconds. startItem
 * must run first to find the character, item manager and score controller, and setInfo must run
 * before enableItem so the arc has its origin. A subclass calls LateUpdateItem every frame.
 */
using System;
using UnityEngine;

/**
* ItemController
* @version 1.0
*/

public class ItemController : MonoBehaviour
{
	private const string className = "ItemController";

	/// <summary>
	/// States are plain ints changed only through setState. LateUpdateItem has no case for
	/// STATE_TIMEOUT, so an item in that state gets no per-frame work.
	/// </summary>
	public const int STATE_INIT = 0;
	public const int STATE_START = 1;
	public const int STATE_ON = 2;
	public const int STATE_MAGNET = 3;
	public const int STATE_END = 4;
	public const int STATE_TIMEOUT = 5;
	
	/// <summary>
	/// These step values travel as strings through iTween's onCompleteParams and are parsed back in
	/// moveComplete.
	/// </summary>
	public const int START_STEP1 = 0;
	public const int START_STEP2 = 1;
	
	/// <summary>
	/// Compared only against the x distance to the magnet point in checkTommy. y and z are ignored.
	/// </summary>
	private const float magnetDistance = 0.3f;
	private const float moveUpTimeMax = 0.5f;
	protected const float itemTimeMax = 10.0f;
	
	protected int itemID;
	public int ItemID {
		get {
			return itemID;
		}
		
		set {
			itemID = value;
		}
	}
	
	protected ItemInfo item;
	public ItemInfo Item {
		get {
			return this.item;
		}
		
		set {
			item = value;
		}
	}
	
	protected float addRotateSpeed;
	
	protected Transform trans;
	public Transform Trans {
		get {
			return trans;
		}
		
		set {
			trans = value;
		}
	}	
	
	protected ItemManager itemManager;
	protected ParticleManager particleManager;
	protected ScoreController scoreController;

	protected int state;
	
	public GameObject itemObj;
	
	protected CharTSController tommyController;
	protected float timeTommy;
	/// <summary>
	/// checkTommy tests the distance at most once per 0.1 s of accumulated frame time, not on every
	/// frame.
	/// </summary>
	protected float timeTommyMax = 0.1f;
	
	protected Vector3 rotateSpeed = new Vector3(0f, 180f, 0f);
	private Vector3 moveDistance;
	private float speedX;
	
	private bool moveUpFlag = true;
	/// <summary>
	/// At 0.05 units per second for 0.5 s, each half of the bob moves the item about 0.025 units.
	/// </summary>
	private Vector3 moveUpSpeed = new Vector3(0f, 0.05f, 0f);
	private float moveUpTime;
	
	protected float itemTime;
	
	public Transform itemTrans;

	/// <summary>
	/// Arc parameters. setState(STATE_START) overwrites angle and speed with random values, so only
	/// gravity keeps its initial value.
	/// </summary>
	private float gravity = 1.8f;
	private float angle = 135.0f;
	private float time;
	private float speed = 0.2f;
	private Vector3 targetPositStart;
	
	public void startItem ()
	{
		tommyController = GameObject.Find("TS").GetComponent<CharTSController>();
		itemManager = GameObject.Find("Game").GetComponent<ItemManager>();
		trans = transform;
		scoreController = GameObject.Find("infodeskright").GetComponent<ScoreController>();		
	}

	public void LateUpdateItem ()
	{
		switch (state) {
			case STATE_INIT:
				break;
			case STATE_START:
				itemTrans.Rotate(rotateSpeed * Time.deltaTime * 5);
				time += Time.deltaTime;
				// x moves linearly, but y drops by gravity times t to the fourth power. Example
				// with angle 75 and speed 0.5 from y = 0: at t = 0.5 the rise is 0.24 and the drop
				// 0.11 (y ≈ 0.13); at t = 0.7 the rise is 0.34 and the drop 0.43 (y ≈ -0.09). So
				// it lands between 0.5 and 0.7 s.
				float x = targetPositStart.x + speed * Mathf.Cos(angle * Mathf.Deg2Rad) * time;
				float y = targetPositStart.y + speed * Mathf.Sin(angle * Mathf.Deg2Rad) * time - gravity * Mathf.Pow(time, 4);
				
				trans.position = new Vector3(x, y, targetPositStart.z);
				
				// The landing test uses world y, so a start position at or below 0 lands on the
				// first frame. The item is snapped to exactly 0 before it switches to the resting
				// state.
				if (y <= 0f) {
					trans.position = new Vector3(x, 0f, targetPositStart.z);
					setState(STATE_ON);
				}						
				break;
			case STATE_ON:
				updateOn();
				break;
			case STATE_MAGNET:
				updateMagnet();
				break;
			case STATE_END:
				break;
		}			
	}

	public virtual void updateOn ()
	{
		// The timer is checked before it is increased, so the timeout fires on the first frame
		// after itemTime reaches 10 s. itemTime is reset so a reused item starts fresh.
		if (itemTime >= itemTimeMax) {
			itemTime = 0f;
			setState(STATE_TIMEOUT);
		} else {
			itemTime += Time.deltaTime;
			itemTrans.Rotate(rotateSpeed * Time.deltaTime * addRotateSpeed);
            
			//アイテム浮き
			if (moveUpFlag) {
				// Each direction lasts until moveUpTime passes 0.5 s, then the flag flips and the
				// timer restarts, giving an endless up and down cycle.
				if (moveUpTime >= moveUpTimeMax) {
					moveUpTime = 0f;
					moveUpFlag = false;
				} else {
					moveUpTime += Time.deltaTime;
					trans.position += moveUpSpeed * Time.deltaTime;						
				}
			} else {
				if (moveUpTime >= moveUpTimeMax) {
					moveUpTime = 0f;
					moveUpFlag = true;
				} else {
					moveUpTime += Time.deltaTime;
					trans.position -= moveUpSpeed * Time.deltaTime;						
				}
			}
			// The magnet check runs only while the item is resting and has not timed out.
			checkTommy();
		}
	}

	public virtual void updateMagnet ()
	{
		// The vector points from the magnet point to the item, and subtracting it moves the item
		// toward the point at speedX (4) units per second. The target is re-read each frame, so
		// the item follows a moving character.
		moveDistance = (trans.position - tommyController.getMagnetPosit()).normalized * speedX * Time.deltaTime;
		
		trans.position -= moveDistance;           
		itemTrans.Rotate(rotateSpeed * Time.deltaTime * 4);             
		
		//アイテム消去
		if (Mathf.Abs(tommyController.getMagnetPosit().x - trans.position.x) <= 0.2f) {
			// Only the x gap is tested, so the item snaps to the full magnet position even if y or
			// z still differ.
			trans.position = tommyController.getMagnetPosit();
			setState(STATE_END);
		}
	}

	public virtual int getState ()
	{
		return state;
	}

	/// <summary>
	/// Sets the state and runs its entry actions once. Per-frame work is done in LateUpdateItem.
	/// STATE_END and STATE_TIMEOUT hand the transform back to the item manager.
	/// </summary>
	public virtual void setState (int indexState)
	{
		state = indexState;
		switch (state) {
			case STATE_INIT:
				break;
			case STATE_START:
				time = 0f;				
				// A coin flip picks a launch toward negative x (angle 100 to 110, negative cosine)
				// or toward positive x (angle 70 to 80). The speed range is the same either way.
				if (UnityEngine.Random.Range(0, 2) == 0) {
					angle = UnityEngine.Random.Range(100f, 110f);
					speed = UnityEngine.Random.Range(0.4f, 0.6f);					
				} else {
					angle = UnityEngine.Random.Range(70f, 80f);
					speed = UnityEngine.Random.Range(0.4f, 0.6f);					
				}
				break;
			case STATE_ON:
				itemTime = 0;
				moveUpTime = 0;
				moveUpFlag = true;
				addRotateSpeed = UnityEngine.Random.Range(1.0f, 1.5f);
				break;
			case STATE_MAGNET:
				speedX = 4f;
				break;
			case STATE_END:
				// Only item IDs 0 and 1 add one coin. Any other ID is removed without scoring.
				switch (itemID) {
					case 0:
						scoreController.addCoinScore(1);
						break;
					case 1:
						scoreController.addCoinScore(1);
						break;
				}
				itemManager.deleteItem(itemID, trans);
				break;
			case STATE_TIMEOUT:
				itemManager.deleteItem(itemID, trans);
				break;
		}
	}

	public void checkTommy ()
	{	
		if (timeTommy >= timeTommyMax) {
			timeTommy = 0f;
			if (Mathf.Abs(trans.position.x - tommyController.getMagnetPosit().x) < magnetDistance) {
				setState(STATE_MAGNET);
			}
		} else {
			timeTommy += Time.deltaTime;
		}
	}

	/// <summary>
	/// Places the object at StartPosit and keeps that point as the arc origin, so a later
	/// STATE_START launches from there.
	/// </summary>
	public virtual void setInfo (int itemid, ItemInfo itemInfo)
	{
		itemID = itemid;
		item = itemInfo;
		
		gameObject.transform.position = item.StartPosit;
		targetPositStart = item.StartPosit;
	}

	public virtual void enableItem ()
	{
		gameObject.SetActiveRecursively(true);
		setState(STATE_START);
	}

	public virtual void disableItem ()
	{
		gameObject.SetActiveRecursively(false);
		setState(STATE_INIT);
	}
	
	//マグネット可能状態を返す
	public bool availableMagnet ()
	{
		// Returns false once the item is already being pulled or has been collected, so it cannot
		// be magnetised twice.
		bool result = true;
		if (state == STATE_MAGNET || state == STATE_END) {
			result = false;
		}
		return result;
	}
	
	//移動終了
	public void moveComplete (string index)
	{
		Util.print(className, "moveComplete()" + index);
		// int.Parse throws FormatException on a non-numeric string. Step 0 starts a tween, and
		// step 1 ends in the resting state.
		int stepInfo = int.Parse(index);
		switch (stepInfo) {
			//足元へ移動
			case START_STEP1:
				// When the tween finishes, iTween calls moveComplete on this object again with
				// START_STEP2 as a string, which moves the item to STATE_ON.
				iTween.MoveTo(gameObject
				, iTween.Hash(
		  "path", item.getUpPosits()[1]
		, "easeType", "easeInSine"
		, "time", UnityEngine.Random.Range(0.5f, 0.7f)
		, "delay", 0
		, "oncompletetarget", gameObject
		, "onComplete", "moveComplete"
		, "onCompleteParams", string.Empty + (START_STEP2)
		    )				
			);
				break;
			case START_STEP2:
				setState(STATE_ON);
				break;
		}
	}
}
