/*
 * Spawns, pools and looks up enemy NPCs, with active NPCs held in one list per spawn line and
 * disabled ones in a shared pool. A loading coroutine pre-builds disabled copies of every NPC the
 * stage's waves use and then reports back to GameController. Once switched on, LateUpdate takes
 * wave entries on a timer and spawns each one on a line chosen by its size, reusing a pooled
 * instance with the same NPC ID when there is one. Deleting an NPC disables it and returns it to
 * the pool, and the getTarget methods scan every line list to pick targets.
 */
using UnityEngine;
using System.Collections;

public class EnemyManager : MonoBehaviour {
	private const string className = "EnemyManager";
	private const string npcPath = "npclist/";
	
	/// <summary>
	/// The values are not in step order: loading is 0, on is 1 and loading end is 2, so compare
	/// these by name, not by value.
	/// </summary>
	public const int STATE_NONE = -1;
	public const int STATE_LOADING = 0;
	public const int STATE_LOADING_END = 2;
	public const int STATE_ON = 1;
	
	private const int initNpcNum = 10;

	private GameObject npcContainer;
	private GameObject[] npcPrefabs;

	public GameObject[] linesObj;
	/// <summary>
	/// The length of this array also fixes how many line lists exist, so every line ID used for
	/// spawning must be below it.
	/// </summary>
	private Vector3[] linesPosit;

	private int npcTotalNum;
	/// <summary>
	/// Active NPCs per line, indexed like linesPosit; every targeting query scans these lists.
	/// </summary>
	private ArrayList[] npcLineArray;
	private ArrayList npcTotalArray;

	/// <summary>
	/// Seconds since the last spawn, compared with the current wave's Next value.
	/// </summary>
	private float npcTime;

	private int state = STATE_NONE;

	private GameController gameController;
	private StageWave stageWave;
	private WaveInfo currentWave;

	private float startTime;

	private int smallLineID;
	private int mediumLineID = 3;
	private int largeLineID = 6;
	private int large4LineID = 9;
	private int large5LineID = 12;

	// Use this for initialization
	void Start () {
		startTime = 0;
		stageWave = null;

		gameController = GameObject.Find("Game").GetComponent<GameController>();

		// Positions are read only here and linesObj is then dropped, so moving the line objects
		// later does not change spawning.
		linesPosit = new Vector3[linesObj.Length];
		for(int i = 0;i < linesObj.Length;i++) {
			linesPosit [i] = linesObj [i].transform.position;
		}
		linesObj = null;

		GameObject npcLines = GameObject.Find("npcLines");

		npcContainer = new GameObject();
		npcContainer.name = "npcList";
		npcContainer.transform.parent = GameObject.Find("Game").gameObject.transform;
		npcContainer.transform.position = this.transform.position;

		npcLineArray = new ArrayList[linesPosit.Length];
		for(int i = 0;i < npcLineArray.Length;i++) {
			npcLineArray[i] = new ArrayList();
		}
		npcTotalArray = new ArrayList();

		npcPrefabs = new GameObject[11];
		for (int i = 0; i < npcPrefabs.Length; i++) {
			npcPrefabs[i] = (GameObject)Resources.Load (npcPath+GameDataManager.NPC_NAME[i]);
		}
	}

	public void addGateNpc(GameObject gateObj) {
		npcLineArray [0].Add (gateObj);
	}
	public void removeGateNpc(GameObject gateObj) {
		GameObject npcObj = null;
		Util.print(className, "removeGateNpc::line::"+0+":count:"+npcLineArray [0].Count);
		for (var i = 0; i < npcLineArray [0].Count; i++) {
			npcObj = (GameObject)npcLineArray [0] [i];
			if (npcObj.transform == gateObj.transform) {
				CharNpcController npcController = npcObj.GetComponent<CharNpcController>();
				npcController.disableNpc();
				npcLineArray [0].RemoveAt (i);
				npcObj.transform.position = new Vector3 (15f, 5f, 0f);
				break;
			}
		}
	}

	/// <summary>
	/// Builds a disabled NPC straight into the pool: startPosit is only the instantiate position
	/// before the NPC is moved to the parking spot shared by all disabled NPCs.
	/// </summary>
	public void createNpcInit(int npc_line, int npc_id, int npc_type, int npc_level, bool enableFlag, Vector3 startPosit) {
		GameObject npcObj = null;
		npcObj = (GameObject) Instantiate (npcPrefabs [npc_id], startPosit, npcPrefabs[npc_id].transform.rotation);
		npcObj.transform.parent = npcContainer.transform;

		CharNpcController npcController = npcObj.GetComponent<CharNpcController>();
		npcController.Level = npc_level-1;
		npcController.TypeID = npc_type;
		npcController.LineID = npc_line;
		
		npcObj.transform.position = new Vector3 (15f, 5f, 0f);
		npcController.disableNpc();
		
		npcTotalArray.Add (npcObj);
	}

	public void createNpc(int npc_line, int npc_id, int npc_type, int npc_level, bool enableFlag) {
		Vector3 startPosit = linesPosit [npc_line];
		createNpc (npc_line, npc_id, npc_type, npc_level, enableFlag, startPosit);
	}

	/// <summary>
	/// Reuses the first pooled NPC whose NpcID equals npc_id and enables it; only if there is none
	/// is a new instance made. Levels arrive 1-based and are stored minus one, so wave level 3
	/// becomes Level 2.
	/// </summary>
	public void createNpc(int npc_line, int npc_id, int npc_type, int npc_level, bool enableFlag, Vector3 startPosit) {
		Util.print (className, "createNpc:state:"+state);
		GameObject npcObj = null;
		CharNpcController npcController;

		bool initFlag = false;

		for (var i = 0; i < npcTotalArray.Count; i++) {
			npcObj = (GameObject)npcTotalArray [i];
			npcController = npcObj.GetComponent<CharNpcController>();
			if (npcController.NpcID == npc_id) {
				npcObj.transform.position = startPosit;
				npcLineArray [npc_line].Add (npcObj);
				npcController.Level = npc_level-1;
				npcController.TypeID = npc_type;
				npcController.LineID = npc_line;
				npcTotalArray.RemoveAt (i);
				npcController.enableNpc();
				initFlag = true;
				break;
			}
		}
		if (initFlag) {
			return;
		}
		npcObj = (GameObject) Instantiate (npcPrefabs [npc_id], startPosit, npcPrefabs[npc_id].transform.rotation);
		npcObj.transform.parent = npcContainer.transform;

		npcController = npcObj.GetComponent<CharNpcController>();
		npcController.Level = npc_level-1;
		npcController.TypeID = npc_type;
		npcController.LineID = npc_line;
		
		npcLineArray [npc_line].Add (npcObj);
	}

	/// <summary>
	/// Finds the NPC by transform on the given line, disables and parks it, and returns it to the
	/// pool; an NPC not on that line is left as it is.
	/// </summary>
	public void deleteNpc(int npcLine, Transform trans) {
		GameObject npcObj = null;
		Util.print(className, "deleteNpc::line::"+npcLine+":count:"+npcLineArray [npcLine].Count);
		for (var i = 0; i < npcLineArray [npcLine].Count; i++) {
			npcObj = (GameObject)npcLineArray [npcLine] [i];
			if (npcObj.transform == trans) {
				CharNpcController npcController = npcObj.GetComponent<CharNpcController>();
				npcController.disableNpc();
				npcLineArray [npcLine].RemoveAt (i);
				npcObj.transform.position = new Vector3 (15f, 5f, 0f);
				npcTotalArray.Add (npcObj);
				break;
			}
		}
	}

	/// <summary>
	/// The first pass moves every active NPC to the pool and the second empties the lists, so no
	/// list shrinks while it is being walked. STATE_NONE stops spawning but leaves startTime as it
	/// is.
	/// </summary>
	public void deleteNpcAll() {
		GameObject npcObj = null;
		Util.print(className, "deleteNpcAll()");
		for (var i = 0; i < npcLineArray.Length; i ++) {
			for(var j = 0; j < npcLineArray[i].Count; j++) {
				npcObj = (GameObject)npcLineArray [i] [j];
				CharNpcController npcController = npcObj.GetComponent<CharNpcController>();
				npcController.disableNpc();
				npcObj.transform.position = new Vector3 (15f, 5f, 0f);
				npcTotalArray.Add (npcObj);
			}
		}
		for (var i = 0; i < npcLineArray.Length; i ++) {
			npcLineArray[i].RemoveRange(0, npcLineArray[i].Count);
		}
		setState (STATE_NONE);
	}

	/// <summary>
	/// Returns the nearest attack-ready NPC within distanceX. The gap is Front x minus heroX, made
	/// absolute when heroX is negative. The best gap starts at distanceX and must be strictly
	/// beaten, so an NPC exactly at distanceX is not chosen. With heroX 2, distanceX 5 and fronts
	/// at 4 and 6, the gaps are 2 and 4, so the NPC at 4 wins.
	/// </summary>
	public GameObject getTargetNpc(float heroX, float distanceX) {
		GameObject npcObj = null;

		float heroPosit = heroX;
		float npcPosit;
		float notPositX = distanceX;

		int lineIndex = -1;
		int npcIndex = -1;

		CharNpcController npcController;
		for (var j = 0; j < npcLineArray.Length; j ++) {
			for (var i = 0; i < npcLineArray [j].Count; i++) {
				npcObj = (GameObject)npcLineArray [j] [i];
				npcController = npcObj.GetComponent<CharNpcController>();
				npcPosit = npcController.Front.transform.position.x - heroPosit;
				if (heroPosit < 0) {
					npcPosit = Mathf.Abs (npcPosit);
				}
				if (npcPosit > 0 && npcPosit <= distanceX) {
					if (npcController != null && npcController.attackAvailable()) {
						if (npcPosit < notPositX) {
							notPositX = npcPosit;
							lineIndex = j;
							npcIndex = i;
						}
					}
				}
			}
		}

		if (lineIndex < 0 || npcIndex < 0) {
			return null;
		} else {
			return (GameObject)npcLineArray [lineIndex] [npcIndex];
		}

	}
	
	/// <summary>
	/// First takes the farthest attack-ready NPC within half the range plus 0.1 (distanceX 4 allows
	/// gaps up to 2.1), with ties going to the one scanned last. Only if there is none does it fall
	/// back to the nearest NPC within the full distanceX.
	/// </summary>
	public GameObject getTargetNpcZombie(float heroX, float distanceX) {
		GameObject npcObj = null;
		
		float heroPosit = heroX;
		float npcPosit;
		float notPositX = distanceX/2+0.1f;
		float distanceXmax = distanceX;
		
		int lineIndex = -1;
		int npcIndex = -1;
		
		CharNpcController npcController;

		float distanceXtmp = 0;

		for (var j = 0; j < npcLineArray.Length; j ++) {
			for (var i = 0; i < npcLineArray [j].Count; i++) {
				npcObj = (GameObject)npcLineArray [j] [i];
				npcController = npcObj.GetComponent<CharNpcController>();
				npcPosit = npcController.Front.transform.position.x - heroPosit;
				if (heroPosit < 0) {
					npcPosit = Mathf.Abs (npcPosit);
				}
				if (npcPosit > 0 && npcPosit <= notPositX) {
					if (npcController != null && npcController.attackAvailable()) {
						if (npcPosit >= distanceXtmp) {
							distanceXtmp = npcPosit;
							lineIndex = j;
							npcIndex = i;
						}
					}
				}
			}
		}
		if (lineIndex < 0 || npcIndex < 0) {
			for (var j = 0; j < npcLineArray.Length; j ++) {
				for (var i = 0; i < npcLineArray [j].Count; i++) {
					npcObj = (GameObject)npcLineArray [j] [i];
					npcController = npcObj.GetComponent<CharNpcController>();
					npcPosit = npcController.Front.transform.position.x - heroPosit;
					if (heroPosit < 0) {
						npcPosit = Mathf.Abs (npcPosit);
					}
					if (npcPosit > 0 && npcPosit <= distanceX) {
						if (npcController != null && npcController.attackAvailable()) {
							if (npcPosit <= distanceXmax) {
								distanceXmax = npcPosit;
								lineIndex = j;
								npcIndex = i;
							}
						}
					}
				}
			}
			if (lineIndex < 0 || npcIndex < 0) {
				return null;
			} else {
				return (GameObject)npcLineArray [lineIndex] [npcIndex];
			}
		} else {
			return (GameObject)npcLineArray [lineIndex] [npcIndex];
		}
		
	}

	/// <summary>
	/// Returns the farthest attack-ready NPC with a gap in (0, distanceX]; on a tie the NPC scanned
	/// first is kept.
	/// </summary>
	public GameObject getTargetNpcLongDistance(float heroX, float distanceX) {
		GameObject npcObj = null;
		
		float heroPosit = heroX;
		float npcPosit;
		float notPositX = 0;
		
		int lineIndex = -1;
		int npcIndex = -1;
		
		CharNpcController npcController;
		for (var j = 0; j < npcLineArray.Length; j ++) {
			for (var i = 0; i < npcLineArray [j].Count; i++) {
				npcObj = (GameObject)npcLineArray [j] [i];
				npcController = npcObj.GetComponent<CharNpcController>();
				npcPosit = npcController.Front.transform.position.x - heroPosit;
				if (heroPosit < 0) {
					npcPosit = Mathf.Abs (npcPosit);
				}
				if (npcPosit > 0 && npcPosit <= distanceX) {
					if (npcController != null && npcController.attackAvailable()) {
						if (npcPosit > notPositX) {
							notPositX = npcPosit;
							lineIndex = j;
							npcIndex = i;
						}
					}
				}
			}
		}
		
		if (lineIndex < 0 || npcIndex < 0) {
			return null;
		} else {
			return (GameObject)npcLineArray [lineIndex] [npcIndex];
		}
		
	}
	
	
	/// <summary>
	/// Among attack-ready NPCs in range, returns the one with the highest HP. HP must be above 0,
	/// and on a tie the NPC scanned first is kept.
	/// </summary>
	public GameObject getTargetNpcHpMax(float heroX, float distanceX) {
		GameObject npcObj = null;
		
		float heroPosit = heroX;
		float npcPosit;
		float notPositX = 0;
		
		int lineIndex = -1;
		int npcIndex = -1;
		
		CharNpcController npcController;
		for (var j = 0; j < npcLineArray.Length; j ++) {
			for (var i = 0; i < npcLineArray [j].Count; i++) {
				npcObj = (GameObject)npcLineArray [j] [i];
				npcController = npcObj.GetComponent<CharNpcController>();
				npcPosit = npcController.Front.transform.position.x - heroPosit;
				if (heroPosit < 0) {
					npcPosit = Mathf.Abs (npcPosit);
				}
				if (npcPosit > 0 && npcPosit <= distanceX) {
					if (npcController != null && npcController.attackAvailable()) {
						if (npcController.HP > notPositX) {
							notPositX = npcController.HP;
							lineIndex = j;
							npcIndex = i;
						}
					}
				}
			}
		}
		
		if (lineIndex < 0 || npcIndex < 0) {
			return null;
		} else {
			return (GameObject)npcLineArray [lineIndex] [npcIndex];
		}
	
	}
	
	/// <summary>
	/// Collects NPCs whose Front x lies in [heroXV - distanceXback, heroXV + distanceXfront], ends
	/// included, without checking attackAvailable. For example, heroXV 5 with back 1 and front 3
	/// accepts fronts from 4 to 8.
	/// </summary>
	public GameObject getTargetNpcRandom(float heroXV, float distanceXfront, float distanceXback) {
		GameObject npcObj = null;
		
		float heroXVal = heroXV;
		float distanceValB = distanceXback;
		float distanceValF = distanceXfront;

		ArrayList npcTarget = new ArrayList ();

		CharNpcController npcController;
		for (var j = 0; j < npcLineArray.Length; j ++) {
			for (var i = 0; i < npcLineArray [j].Count; i++) {
				npcObj = (GameObject)npcLineArray [j] [i];
				npcController = npcObj.GetComponent<CharNpcController>();
				if (npcController.Front.transform.position.x >= heroXVal-distanceValB) {
					if (npcController.Front.transform.position.x <= heroXVal+distanceValF) {
						npcTarget.Add(npcObj);
					}
				}
			}
		}
		Util.print (className, "getTargetNpcRandom:count:" + npcTarget.Count);

		GameObject nearest = null;
		if (npcTarget.Count>0) {
			// The integer Random.Range excludes its upper bound, so any index from 0 to Count-1
			// can come out.
			nearest = (GameObject) npcTarget [Random.Range (0, npcTarget.Count)];
		}
		return nearest;

	}

	/// <summary>
	/// Uses the same window test around bulletX and returns an empty array, not null, when nothing
	/// matches.
	/// </summary>
	public GameObject[] getTargetNpcList(float bulletX, float distanceXfront, float distanceXback) {
		GameObject npcObj = null;
		
		float heroXVal = bulletX;
		float distanceValB = distanceXback;
		float distanceValF = distanceXfront;
		
		ArrayList npcTarget = new ArrayList ();
		
		CharNpcController npcController;
		for (var j = 0; j < npcLineArray.Length; j ++) {
			for (var i = 0; i < npcLineArray [j].Count; i++) {
				npcObj = (GameObject)npcLineArray [j] [i];
				npcController = npcObj.GetComponent<CharNpcController>();
				if (npcController.Front.transform.position.x >= heroXVal-distanceValB) {
					if (npcController.Front.transform.position.x <= heroXVal+distanceValF) {
						npcTarget.Add(npcObj);
					}
				}
			}
		}
		GameObject[] retObj = new GameObject[npcTarget.Count];
		for (var i = 0; i < retObj.Length; i++) {
			retObj [i] = (GameObject)npcTarget [i];
		}
		return retObj;
		
	}
	
	/// <summary>
	/// The first call fetches a wave at once; later spawns wait until npcTime reaches Next. A
	/// spawning frame adds no deltaTime, and waves are looked up by seconds since startTime.
	/// </summary>
	void LateUpdate() {
		if (state != STATE_ON) {
			return;
		}
		if(currentWave == null || npcTime>=currentWave.Next) {
			npcTime = 0;
			currentWave = stageWave.getWaveInfo(Time.time-startTime);
			int npcSize = currentWave.Size;
			int lineID = 0;
			switch(npcSize) {
			case 0:
			case 1:
				lineID = smallLineID;
				smallLineID++;
				if(smallLineID>=3) { smallLineID = 0; }
				break;
			case 2:
				lineID = mediumLineID;
				mediumLineID++;
				if(mediumLineID>=6) { mediumLineID = 3; }
				break;
			case 3:
				lineID = largeLineID;
				largeLineID++;
				if(largeLineID>=9) { largeLineID = 6; }
				break;
			case 4:
				lineID = large4LineID;
				large4LineID++;
				if(large4LineID>=12) { large4LineID = 9; }
				break;
			case 5:
				lineID = large5LineID;
				large5LineID++;
				if(large5LineID>=15) { large5LineID = 12; }
				break;
			}
			Util.print(className, "Size::"+npcSize+":line:"+lineID+":level:"+currentWave.Level);
			createNpc(lineID, GameDataManager.getNpcID(currentWave.Monster), npcSize, currentWave.Level, true);
		} else {
			npcTime += Time.deltaTime;
		}
	}

	public void setState(int indexState) {
		state = indexState;
		switch(state) {
		case STATE_LOADING:
			StartCoroutine(loading());
			break;
		case STATE_LOADING_END:
			gameController.loadingComplete();
			break;
		case STATE_ON:
			// startTime is set only while it is 0, so a return to STATE_ON after a pause or
			// tutorial keeps the wave timeline running from the first start.
			if(startTime == 0f) {
				startTime = Time.time;
			}
			break;
		}
	}

	public Vector3 getLinesPosit(int index){
		return linesPosit [index];
	}
	
	/// <summary>
	/// stageWave must be loaded here before STATE_ON, because LateUpdate reads it. Each NPC ID gets
	/// initNpcNum pooled copies, so three IDs give 30.
	/// </summary>
	IEnumerator loading () {
		yield return new WaitForSeconds(0.100f);
		
		stageWave = GameDataManager.getStageWave (GameDataManager.getChapter(),GameDataManager.getStage());
		
		int[] npcIdList = stageWave.getWaveNpcListID();
		for(var i = 0; i < npcIdList.Length; i++) {
			for(var j = 0; j < initNpcNum; j++) {
				createNpcInit(0, npcIdList[i], 1, 1, true,new Vector3(10f,5f,0f));
			}
		}
		
		setState (STATE_LOADING_END);
	}
	
	/// <summary>
	/// Before the first STATE_ON, startTime is 0 and this returns Time.time itself.
	/// </summary>
	public float getPlayTime() {
		return Time.time-startTime;
	}
	
}
