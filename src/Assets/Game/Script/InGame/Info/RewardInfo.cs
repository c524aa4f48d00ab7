/*
 * RewardGroup picks one reward at random among the entries that share an id. RewardInfo is one
 * entry with its item, count and drop percent.
 */
using UnityEngine;

public class RewardGroup {
	
	private const string className = "RewardGroup";
	
	private RewardInfo[] rewardlist;
	
	public	RewardGroup(){
	}
	
	public	void setRewardList(RewardInfo[] list){
		rewardlist = list;
	}
	
	public	RewardInfo getRewardInfo(string id){
		RewardInfo rwInfo = null;
		
		int startPosit = 0;
		int endPosit = 0;
		// Finds the run of consecutive entries with the given id, so the list must keep each id's
		// entries together. If no entry matches, the run becomes the whole list.
		for(int i=0; i<rewardlist.Length; i++){
			if(rewardlist[i].ID.Equals(id)){
				startPosit = i;
				for(int j=i; j<rewardlist.Length; j++){
					if(!rewardlist[j].ID.Equals(id)){
						break;
					}else{
						endPosit = j;
					}
				}
				break;
			}else{
				if(i == rewardlist.Length-1){
					endPosit = i;
					for(int j=i; j>0; j--){
						if(!rewardlist[j].ID.Equals(id)){
							break;
						}else{
							startPosit = j;
						}
					}
					break;
				}
			}
		}
		
		// The percents are subtracted from a roll in [0, 100]. With 30, 50, 20 and a roll of 65
		// the value goes to 35, then -15, so the second entry wins. The result is null if the
		// percents sum below the roll.
		float randomValue = UnityEngine.Random.Range(0.0f,100.0f);
		for(int i=startPosit; i<=endPosit; i++){
			randomValue -= rewardlist[i].Percent;
			if(randomValue <= 0.0f){
				rwInfo = rewardlist[i];
				break;
			}
		}
		
		return rwInfo;
	}
}
public class RewardInfo {
	
	private const string className = "RewardInfo";
	
	private string id;
	private string item;
	private int count;
	private float percent;
	
	public	RewardInfo(){
	
	}
	
	public	string ID{
		get{return id;}
		set{id = value;}
	}
	
	public	string Item{
		get{return item;}
		set{item = value;}
	}
	
	public	int Count{
		get{return count;}
		set{count = value;}
	}
	
	public	float Percent{
		get{return percent;}
		set{percent = value;}
	}
}
