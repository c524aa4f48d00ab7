/*
 * Chooses which enemy entry to spawn at a moment in a stage and lists the npc ids the stage uses.
 * getWaveInfo finds the wave group covering the time and draws one entry by its percent.
 * getWaveNpcListID reduces the monster names to distinct ids through GameDataManager. WaveInfo is
 * one row of the wave table.
 */
using UnityEngine;
using System.Collections;

public class StageWave {
	
	private const string className = "StageWave";
	private WaveInfo[] wavelist;
	
	public	StageWave(){
	
	}
	
	public	void setWaveList(WaveInfo[] list){
		wavelist = list;
	}
	
	public	WaveInfo getWaveInfo(float timeD){
		Util.print(className, "getWaveInfo :time:"+timeD);
		WaveInfo waveInfo = null;
		int startPosit = 0;
		int endPosit = 0;
		int waveValue = 0;
		// The first entry whose End is at or after the time fixes the wave number, and the range
		// extends over the following entries with that same number. Past every End, the range is
		// the last wave's group, found backwards. The table must be ordered by time, with each
		// wave's rows together.
		for(int i=0; i<wavelist.Length; i++){
			if(wavelist[i].End >= timeD){				
				waveValue = wavelist[i].Wave;
				startPosit = i;
				for(int j=i; j<wavelist.Length; j++){
					if(wavelist[j].Wave == waveValue){
						endPosit = j;
					}else{
						break;
					}
				}
				break;
			}else{
				if(i == wavelist.Length-1){
					waveValue = wavelist[i].Wave;
					endPosit = i;
					for(int j=i; j>=0; j--){
						if(wavelist[j].Wave == waveValue){
							startPosit = j;
						}else{
							break;
						}
					}
					break;
				}
			}
		}
		// The integer roll is 0 to 99, and each positive percent is truncated and subtracted from
		// it; entries at zero or below are skipped. Example: 40 and 60 with a roll of 55 give 15,
		// then -45, so the second entry wins. A roll of 0 takes the first positive entry. The
		// result is null if the percents sum below the roll.
		int randomValue = UnityEngine.Random.Range(0,100);
		Util.print(className, "Enemy create randomValue ::"+randomValue);
		for(int i=startPosit; i<=endPosit; i++){
			if(wavelist[i].Percent > 0){
				randomValue -= (int)wavelist[i].Percent;
				if(randomValue <= 0){
					waveInfo = wavelist[i];
					break;
				}
			}
		}
		return waveInfo;
	}
	
	public	int[] getWaveNpcListID(){
		int[] idArray = null;
		ArrayList list = new ArrayList();
		// Keeps distinct monster names in first-seen order: a, b, a, c gives a, b, c.
		for(int i=0; i<wavelist.Length; i++){
			if(list.Count <= 0){
				list.Add(wavelist[i].Monster);
			}else{
				bool check = false;
				for(int j=0; j<list.Count; j++){
					if(wavelist[i].Monster.Equals((string)list[j])){
						check = true;
						break;
					}
				}
				if(!check){
					list.Add(wavelist[i].Monster);
				}
			}
		}
		
		for(int i=0; i<list.Count; i++){
			Util.print(className, "npclist:::"+list[i].ToString());
		}
		
		idArray = new int[list.Count];
		
		for(int i=0; i<list.Count; i++){
			idArray[i] = GameDataManager.getNpcID(list[i].ToString());
		}
		
		return idArray;
	}
}

public class WaveInfo {
	
	private const string className = "WaveInfo";

	private int num;
	private string stageWaveId;
	private int chapter;
	private int stage;
	private int wave;
	private float start;
	private float next;
	private float end;
	private string monster;
	private int level;
	private int size;
	private float percent;
	
	public	WaveInfo(){
	
	}
	
	public	int Num{
		get{return num;}
		set{num = value;}
	}
	
	public	string StageWaveId{
		get{return stageWaveId;}
		set{stageWaveId = value;}
	}
	
	public	int Chapter{
		get{return chapter;}
		set{chapter = value;}
	}
	
	public	int Stage{
		get{return stage;}
		set{stage = value;}
	}
	
	public	int Wave{
		get{return wave;}
		set{wave = value;}
	}
	
	public	float Start{
		get{return start;}
		set{start = value;}
	}
	
	public	float Next{
		get{return next;}
		set{next = value;}
	}
	
	public	float End{
		get{return end;}
		set{end = value;}
	}
	
	public	string Monster{
		get{return monster;}
		set{monster = value;}
	}
	
	public	int Level{
		get{return level;}
		set{level = value;}
	}

	public	int Size{
		get{return size;}
		set{size = value;}
	}
	
	public	float Percent{
		get{return percent;}
		set{percent = value;}
	}
}
