/*
 * Holds one character's stats from a data row, exposed read-only. Three constructors share the
 * nine common stats: the base one, one that adds a price, and one that adds a reward group. The
 * two longer constructors chain to the base one, so a field the chosen constructor does not set
 * keeps its default, 0 for price and null for rw_group. CharFriendInfo builds on the base
 * constructor.
 */
using UnityEngine;

public class CharInfo {
	
	private const string className = "CharInfo";

	public const int TYPE_SMALL = 0;
	public const int TYPE_MIDDLE_STRIPE = 1;
	public const int TYPE_MIDDLE_CHECK = 2;
	public const int TYPE_BIG_STRIPE1 = 3;
	public const int TYPE_BIG_STRIPE2 = 4;
	public const int TYPE_BIG_CHECK = 5;
	
	private string id;
	private string characterName;
	private float abilityAP;
	private float abilityDP;
	private float abilityHP;
	private float attackSpeed;
	private Vector3 moveSpeed;
	private float attackRange;
	private float attackArea;
	private int price;
	private string rw_group;
	
	public CharInfo(	string idV,		string characterNameV,	float abilityAPV,
						float abilityDPV,	float abilityHPV,	float attackSpeedV,
						float moveSpeedV,	float attackRangeV,	float attackAreaV){
		id = idV;
		characterName = characterNameV;
		abilityAP = abilityAPV;
		abilityDP = abilityDPV;
		abilityHP = abilityHPV;
		attackSpeed = attackSpeedV;
		// The scalar speed is stored as motion along x only, so 1.5 becomes (1.5, 0, 0).
		moveSpeed = new Vector3(moveSpeedV, 0, 0);
		attackRange = attackRangeV;
		attackArea = attackAreaV;
	}
	
	// a tommy row ends with its price
	public CharInfo(	string idV,		string characterNameV,	float abilityAPV,
						float abilityDPV,	float abilityHPV,	float attackSpeedV,
						float moveSpeedV,	float attackRangeV,	float attackAreaV,
						int priceV)
		: this(idV, characterNameV, abilityAPV, abilityDPV, abilityHPV, attackSpeedV, moveSpeedV, attackRangeV, attackAreaV){
		// The chained constructor sets every stat first, and rw_group stays null for this kind of
		// row.
		price = priceV;
	}
	
	// an enemy row ends with its reward group
	public CharInfo(	string idV,		string characterNameV,	float abilityAPV,
						float abilityDPV,	float abilityHPV,	float attackSpeedV,
						float moveSpeedV,	float attackRangeV,	float attackAreaV,
						string rw_groupV)
		: this(idV, characterNameV, abilityAPV, abilityDPV, abilityHPV, attackSpeedV, moveSpeedV, attackRangeV, attackAreaV){
		// Price stays 0 for this kind of row.
		rw_group = rw_groupV;
	}
	
	public	string ID{
		get{return id;}
	}
	
	public	string CharacterName{
		get{return characterName;}
	}
	
	public	float AbilityAP{
		get{return abilityAP;}
	}
	
	public	float AbilityDP{
		get{return abilityDP;}
	}
	
	public	float AbilityHP{
		get{return abilityHP;}
	}
	
	public	float AttackSpeed{
		get{return attackSpeed;}
	}
	
	public	Vector3 MoveSpeed{
		get{return moveSpeed;}
	}
	
	public	float AttackRange{
		get{return attackRange;}
	}
	
	public	float AttackArea{
		get{return attackArea;}
	}
	
	/// <summary>
	/// This is 0 unless the price constructor built the object.
	/// </summary>
	public	int Price{
		get{return price;}
	}
	
	/// <summary>
	/// This is null unless the reward-group constructor built the object.
	/// </summary>
	public	string Rw_group{
		get{return rw_group;}
	}
}
