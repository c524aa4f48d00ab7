/*
 * At Start, gives each friend button an id from the fixed FRIEND_ID order, and gives each Tommy
 * button its own array index as its id.
 */
using UnityEngine;

public class FriendListController : MonoBehaviour {
	private const string className = "FriendListController";

	private static int[] FRIEND_ID = {
		GameDataManager.HERO_ABU, GameDataManager.HERO_EL, GameDataManager.HERO_KOKOMY, GameDataManager.HERO_PILO,
		GameDataManager.HERO_PIPI1, GameDataManager.HERO_PUTTY, GameDataManager.HERO_TOTO, GameDataManager.HERO_TREE
	};

	public FriendButtonController[] friendList;
	public TommyButtonController[] tommyList;

	// Use this for initialization
	void Start () {
		Util.print(className, "Start: friends:" + friendList.Length + ":tommies:" + tommyList.Length);
		for(int i=0; i<friendList.Length; i++){
			// FRIEND_ID holds eight ids, so a ninth friend button would index past its end and
			// throw.
			friendList[i].setFriendID(FRIEND_ID[i]);
		}
		for(int i=0; i<tommyList.Length; i++){
			tommyList[i].setTommyID(i);
		}
	}
}
