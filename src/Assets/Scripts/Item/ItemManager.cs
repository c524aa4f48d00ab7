/*
 * Pools item objects per item type so drops reuse parked instances instead of creating new ones.
 * Start loads two prefabs and sets up a pair of lists for each type, one for enabled and one for
 * disabled objects. setState(STATE_LOADING) makes the next LateUpdate prewarm type 0 and report
 * loadingComplete to GameController. createItem takes a parked object or instantiates one,
 * deleteItem parks it again, and triggerMagnet switches active items to magnet state. Start must
 * run before any other call, since it creates the lists, prefabs and container.
 */
using UnityEngine;
using System.Collections;

public class ItemManager : MonoBehaviour {
	
	private const string className = "ItemManager";
	
	private GameObject itemContainer;
	
	private const string itemPath = "item_list/";
	public const int STATE_NONE = -1;
	public const int STATE_LOADING = 0;
	public const int STATE_ON = 1;
	public const int STATE_LOADING_END = 2;
	
	private GameObject[] itemPrefabs;
	/// <summary>
	/// Both arrays are indexed by item id, and each pooled object sits in one list of its type's
	/// pair.
	/// </summary>
	private ArrayList[] itemEnableArray;
	private ArrayList[] itemDisableArray;
	private int state = STATE_NONE;
	private GameController gameController;
	private Vector3 addPosit = new Vector3(0, 0.1f, 0);
	/// <summary>
	/// Where pooled items are created and parked.
	/// </summary>
	private Vector3 readyPosit = new Vector3(15, 0, 0);
	
	private const float leftRange = -0.15f;
	private const float rightRange = 0.15f;
	private const float topRangeLow = 0.5f;
	private const float topRangeHigh = 0.6f;
	
	private float createPositZ;
	
	private const int loadItemNum = 100;
	
	void	Start(){
		// Every item's z is taken from the TS object, so items spawn at its depth.
		createPositZ = GameObject.Find ("TS").transform.position.z;
		gameController = GameObject.Find("Game").GetComponent<GameController>();
		itemContainer = new GameObject();
		itemContainer.name = "itemList";
		itemContainer.transform.parent = GameObject.Find("Game").gameObject.transform;
		itemContainer.transform.position = transform.position;
		
		itemEnableArray = new ArrayList[2];
		itemDisableArray = new ArrayList[2];
		for(int i=0; i<itemEnableArray.Length; i++){
			itemEnableArray[i] = new ArrayList();
			itemDisableArray[i] = new ArrayList();
		}
		
		
		itemPrefabs = new GameObject[2];
		for(int i=0; i<itemPrefabs.Length; i++){
			itemPrefabs[i] = (GameObject)Resources.Load(itemPath+GameDataManager.ITEM_NAME[i]);
		}
	}
	
	public	void	loadingItemList(){
		for(int i=0; i<loadItemNum; i++){
			// Prewarms 100 items of type 0 only, parked at readyPosit.
			createItemFirst(0, readyPosit, readyPosit);
		}
	}
	
	void LateUpdate () {
		if(state == STATE_LOADING){
			loadingItemList();
			setState(STATE_LOADING_END);
		}
	}
	
	public	void	createItemFirst(int item_id, Vector3 startPosit, Vector3 topPosit){
		GameObject item = (GameObject)Instantiate(
			itemPrefabs[item_id], new Vector3(startPosit.x, startPosit.y, createPositZ), itemPrefabs[item_id].transform.rotation);
		item.transform.parent = itemContainer.transform;
		
		ItemController itemController = item.GetComponent<ItemController>();
		ItemInfo itemInfo = new ItemInfo();
		// addPosit lifts the movement start 0.1 above the given point.
		itemInfo.StartPosit = new Vector3(startPosit.x, startPosit.y, createPositZ)+addPosit;
		itemInfo.TopPosit = topPosit;
		itemController.setInfo(item_id, itemInfo);
		itemController.disableItem();
		itemDisableArray[item_id].Add(item);
	}
	
	public void createItem(int item_id, Vector3 startPosit, Vector3 topPosit){
		GameObject obj = null;
		// Reuse takes the first parked object whose ItemID matches. Removing it inside the loop
		// skips nothing, because the method returns at once.
		for(int i=0; i<itemDisableArray[item_id].Count; i++){
			obj = (GameObject)itemDisableArray[item_id][i];
			ItemController itemController = obj.GetComponent<ItemController>();
			if(itemController.ItemID == item_id){
				itemEnableArray[item_id].Add(obj);
				ItemInfo itemInfo = new ItemInfo();
				itemInfo.StartPosit = new Vector3(startPosit.x, startPosit.y, createPositZ)+addPosit;
				itemInfo.TopPosit = topPosit;
				itemController.setInfo(item_id, itemInfo);
				itemDisableArray[item_id].RemoveAt(i);
				itemController.enableItem();
				return;
			}
		}
		
		// With no parked object, a new instance is placed at startPosit as given, while its
		// ItemInfo start uses createPositZ plus addPosit.
		obj = (GameObject)Instantiate(
			itemPrefabs[item_id], startPosit, itemPrefabs[item_id].transform.rotation);
		obj.transform.parent = itemContainer.transform;
		ItemController newItemController = obj.GetComponent<ItemController>();
		ItemInfo newItemInfo = new ItemInfo();
		newItemInfo.StartPosit = new Vector3(startPosit.x, startPosit.y, createPositZ)+addPosit;
		newItemInfo.TopPosit = topPosit;
		newItemController.setInfo(item_id, newItemInfo);
		
		itemEnableArray[item_id].Add(obj);
		
		newItemController.enableItem();
		
		
	}
	
	/// <summary>
	/// One item rises 0.2 to 0.3. More items alternate right then left, up to 0.15 sideways and 0.5
	/// to 0.6 up, so 3 items go right, left, right.
	/// </summary>
	public	void	createItem(int item_id, int count, Vector3 startPosit){
		if(count == 1){
			createItem(item_id, startPosit, 
					startPosit + new Vector3(0, Random.Range(0.2f, 0.3f), 0));
		}else{
			bool check = false;
			for(int i=0; i<count; i++){
				if(check){
					check = false;
					createItem(item_id, startPosit,
						startPosit+new Vector3(Random.Range(leftRange, 0.0f), Random.Range(topRangeLow, topRangeHigh), 0));
				}else{
					check = true;
					createItem(item_id, startPosit, 
						startPosit+new Vector3(Random.Range(0.0f, rightRange), Random.Range(topRangeLow, topRangeHigh), 0));
				}
			}
		}
	}
	
	public	void	deleteItem(int item_id, Transform trans){
		GameObject obj = null;
		Util.print(className, "bullet_id:"+item_id+":count:"+itemEnableArray[item_id].Count);
		for(int i=0; i<itemEnableArray[item_id].Count; i++){
			obj = (GameObject)itemEnableArray[item_id][i];
			// Items are matched by Transform; an unknown transform leaves the lists unchanged.
			if(obj.transform == trans){
				ItemController itemController = obj.GetComponent<ItemController>();
				trans.position = readyPosit;
				itemController.disableItem();
				itemEnableArray[item_id].RemoveAt(i);
				itemDisableArray[item_id].Add(obj);
				break;
			}
		}
	}
	
	public	void	triggerMagnet(){
		GameObject go = null;
		for(int i=0; i<itemEnableArray.Length; i++){
			for(int j=0; j<itemEnableArray[i].Count; j++){
				go = (GameObject)itemEnableArray[i][j];
				ItemController itemController = go.GetComponent<ItemController>();
				// Every enabled item of both types that allows it switches to magnet state.
				if(itemController.availableMagnet()){
					itemController.setState(ItemController.STATE_MAGNET);
				}
			}
		}
	}
	
	public	void	setState(int indexState){
		state = indexState;
		
		// Only STATE_LOADING_END has an effect here: it notifies GameController. LateUpdate sets
		// it after prewarming.
		switch(state){
			case STATE_LOADING:
				break;
			case STATE_LOADING_END:
				gameController.loadingComplete();
				break;
			case STATE_ON:
				break;
			default:
				break;
		}
	}
}
