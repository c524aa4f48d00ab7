/*
 * Holds one gate's data: id, enemy name, level, dp, hp and reward. The six-argument constructor or
 * the read-write properties fill it, and nothing checks the values.
 */
using UnityEngine;

public class GateInfo {
	
	private const string className = "GateInfo";
	
	private string id;
	private string enemyName;
	private int lv;
	private float dp;
	private float hp;
	private int reward;
	
	/// <summary>
	/// Leaves the strings null and the numbers zero until they are set.
	/// </summary>
	public	GateInfo(){
	
	}
	
	public	GateInfo(string idV, string enemyNameV, int lvV, float dpV, float hpV, int rewardV){
		id = idV;
		enemyName = enemyNameV;
		lv = lvV;
		dp = dpV;
		hp = hpV;
		reward = rewardV;
	}
	
	public	string ID{
		get{return id;}
		set{id = value;}
	}
	
	public	string EnemyName{
		get{return enemyName;}
		set{enemyName = value;}
	}
	
	public	int Lv{
		get{return lv;}
		set{lv = value;}
	}
	
	public	float DP{
		get{return dp;}
		set{dp = value;}
	}
	
	public	float HP{
		get{return hp;}
		set{hp = value;}
	}
	
	public	int Reward{
		get{return reward;}
		set{reward = value;}
	}
}
