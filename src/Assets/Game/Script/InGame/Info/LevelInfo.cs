/*
 * Holds one row of per-level stats: id, level, ap, dp, hp, jwp, experience and rw_exp. The
 * eight-argument constructor or the properties set it, with no checks.
 */
using UnityEngine;

public class LevelInfo {
	
	private const string className = "LevelInfo";
	
	private string id;
	private int level;
	private float ap;
	private float dp;
	private float hp;
	private int jwp;
	/// <summary>
	/// LevelController reads this as the experience needed to leave the level; reaching it triggers
	/// the level-up.
	/// </summary>
	private long exp;
	private int rw_exp;
	
	public LevelInfo(){
	
	}
	
	public LevelInfo(	string idV,		int LevelV,		float ApV, 
						float DpV,		float HpV,		int jwpV, 
						long ExpV,		int Rw_expV){
		id = idV;
		level = LevelV;
		ap = ApV;
		dp = DpV;
		hp = HpV;
		jwp = jwpV;
		exp = ExpV;
		rw_exp = Rw_expV;
	}
	
	public	string ID{
		get{return id;}
		set{id = value;}
	}
	
	public	int Level{
		get{return level;}
		set{level = value;}
	}
	
	public	float Ap{
		get{return ap;}
		set{ap = value;}
	}
	
	public	float Dp{
		get{return dp;}
		set{dp = value;}
	}
	
	public	float Hp{
		get{return hp;}
		set{hp = value;}
	}
	
	public	int Jwp{
		get{return jwp;}
		set{jwp = value;}
	}
	
	public	long Exp{
		get{return exp;}
		set{exp = value;}
	}
	
	public	int Rw_exp{
		get{return rw_exp;}
		set{rw_exp = value;}
	}
}
