/*
 * Shows only the background figure chosen by the stored Tommy selection. The child whose index
 * equals that value is activated and every other one is hidden. A selection outside the list's
 * range hides them all. Awake runs this once, and callers can run it again through the base class.
 */
using UnityEngine;

public class BgTommyController : BgChController {

	private const string className="BgTommyController";
	
	public GameObject[] tommyList;
	
	private int tommyID;
	
	void Awake () {
		refreshCharacter();
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void refreshCharacter(){
	
		tommyID=GameDataManager.getTommySelect();
		for(int i=0;i<tommyList.Length;i++){
			if(tommyID==i){
				tommyList[i].SetActiveRecursively(true);
			}else{
				tommyList[i].SetActiveRecursively(false);
			}
		}
		
	
	}
	
}
