using UnityEngine;

public class CharFriendInfo : CharInfo {
	
	private const string className = "CharFriendInfo";
	
	private float outlook;
	private float posit;
	
	public CharFriendInfo(	string idV,		string characterNameV,	float abilityAPV,
							float abilityDPV,	float abilityHPV,	float attackSpeedV,
							float moveSpeedV,	float attackRangeV,	float attackAreaV,
							float outlookV,		float positV)
		: base(idV, characterNameV, abilityAPV, abilityDPV, abilityHPV, attackSpeedV, moveSpeedV, attackRangeV, attackAreaV){
		outlook = outlookV;
		posit = positV;
	}
	
	// how far the friend looks for an enemy
	public	float Outlook{
		get{return outlook;}
	}
	
	// how far from its place the friend walks fast
	public	float Posit{
		get{return posit;}
	}
}
