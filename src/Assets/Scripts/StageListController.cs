/*
 * Assigns stage numbers to the stage-select buttons and slides this object between three pages of
 * that list. Awake runs before Start. It records the starting position, finds the page01 to page03
 * marker objects, works out one target position per page, and jumps to the page index saved in
 * GameDataManager. Start finds the objects stage01 to stage30 and hands each one its number.
 * moveNextPage and movePrevPage change the page index, save it, and tween to the matching
 * position. moveFlag blocks further moves until iTween calls moveComplete.
 */
using UnityEngine;

public class StageListController : MonoBehaviour {
	private const string className = "StageListController";

	private static string[] STAGE_NAME = {
		"stage01", "stage02", "stage03", "stage04", "stage05",
		"stage06", "stage07", "stage08", "stage09", "stage10",
		"stage11", "stage12", "stage13", "stage14", "stage15",
		"stage16", "stage17", "stage18", "stage19", "stage20",
		"stage21", "stage22", "stage23", "stage24", "stage25",
		"stage26", "stage27", "stage28", "stage29", "stage30"
	};

	private StageButtonController[] buttonlist;
	private Transform trans;

	
	// Use this for initialization
	void Start () {
		trans = transform;
		buttonlist = new StageButtonController[STAGE_NAME.Length];
		
		for (int i = 0; i < buttonlist.Length ; i++) {
			// A stage object that is missing is only logged, and its buttonlist entry stays null.
			GameObject tempObj = GameObject.Find(STAGE_NAME[i]);
			       
			if (tempObj != null) {
				buttonlist[i] = tempObj.GetComponent<StageButtonController>();
				// The array index is zero-based, so stage01 receives number 1 and stage30 receives
				// number 30.
				buttonlist[i].setStageNum(i + 1);
			} else {
				Util.print(className, "obj is null");
			}
		}
       
	}
	
	// Update is called once per frame
	void Update () {

	}
    
    /// <summary>
    /// Set while a page tween is running, so that repeated presses cannot stack moves.
    /// </summary>
    private bool moveFlag = false;
    private int indexPage;
    private Vector3 basePosit;
    private const int STAGE_PAGE_1 = 0;
    private const int STAGE_PAGE_2 = 1;
    private const int STAGE_PAGE_3 = 2;
    
    private Vector3[] pagePosit = new Vector3[3];
    private GameObject[] pagePositObj = new GameObject[3];

    void Awake() {
		
		basePosit = transform.position;
    	 for (int i = 0; i < pagePositObj.Length; i++) {
            pagePositObj[i] =  GameObject.Find("page0" + (i + 1));
        }
		// freshPosit needs all three markers, so a missing page object fails here.
		freshPosit();
        indexPage = GameDataManager.getSelectStagePage();
        
        // The saved page must be 0, 1 or 2, because pagePosit has three entries.
        transform.position = pagePosit[indexPage];
    }


    private bool selectStageFlag = false;
    public bool SelectStageFlag {
        get {
            return selectStageFlag;
        }

        set {
            selectStageFlag = value;
            // Every assignment activates popupBack, whether the value is true or false.
            popupBack.SetActiveRecursively(true);
        }
    }

    public GameObject popupBack;

    /// <summary>
    /// Each page target is the base position minus that page's marker offset from page01, which
    /// brings its marker to where page01 started. For example, with base x=5, page01 at x=0 and
    /// page02 at x=10, page 1 is at x=-5.
    /// </summary>
    public void freshPosit() {
        pagePosit[0] = basePosit;
        pagePosit[1] = pagePosit[0] - (pagePositObj[1].transform.position - pagePositObj[0].transform.position);
        pagePosit[2] = pagePosit[0] - (pagePositObj[2].transform.position - pagePositObj[0].transform.position);
    }
    
    public void moveNextPage() {
        if (!moveFlag) {
            if (indexPage < 2) {
                moveFlag = true;
                indexPage++;
                GameDataManager.setSelectStagePage(indexPage);

				freshPosit();
                    
                iTween.MoveTo(gameObject, iTween.Hash(
                    "position", pagePosit[indexPage], 
                    "easeType", "easeOutExpo", 
                    "time", 0.5f, 
                    "delay", 0, 
                    "oncompletetarget", gameObject, 
                    "onComplete", "moveComplete",
                    "onCompleteParams", ""+0
                ));
            }
        }
        
    }
    
    public void movePrevPage() {
        if (!moveFlag) {
            if (indexPage > 0) {
                moveFlag = true;
                indexPage--;
                GameDataManager.setSelectStagePage(indexPage);

				freshPosit();

                iTween.MoveTo(gameObject, iTween.Hash(
                    "position", pagePosit[indexPage], 
                    "easeType", "easeOutExpo", 
                    "time", 0.5f, 
                    "delay", 0, 
                    "oncompletetarget", gameObject, 
                    "onComplete", "moveComplete",
                    "onCompleteParams", ""+0
                ));
            }
        }
    }
    
    

    public void moveComplete(string index) {
        Util.print(className, "moveComplete()" + index);
        int indexValue = int.Parse(index);
        // Clearing the flag lets the next moveNextPage or movePrevPage start.
        moveFlag = false;
        
    }

}
