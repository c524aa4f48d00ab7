/*
 * Abstract base component that holds a character's combat stats (current and maximum hit points,
 * attack and defense power), its info objects, attack particle and effect IDs and a cached
 * transform behind plain get/set properties. Subclasses must supply the state and animation-state
 * accessors, including an animation setter that also takes a play time.
 */
using UnityEngine;

public abstract class CharController : MonoBehaviour {
	private const string className = "CharController";
	
	protected CharInfo charInfo;
	
	protected LevelInfo levelInfo;
	
	protected float hp;
	protected float hpMax;
	protected float attackPower;
	protected float defensePower;
	
	protected int attackParticleID;
	protected int attackEffectID;
	
	protected Transform trans;
	
	protected int state;
	protected int stateAni;
	public GameObject aniObj;
	
	protected string[] aniList;
	
	public CharInfo charinfo{
		get{return charInfo;}
		set{charInfo = value;}
	}
	
	public LevelInfo LEVELInfo{
		get{return levelInfo;}
		set{levelInfo = value;}
	}
	
	public float HP{
		get{return hp;}
		set{hp = value;}
	}
	public float HpMax{
		get{return hpMax;}
		set{hpMax = value;}
	}
	
	public float AttackPower{
		get{return attackPower;}
		set{attackPower = value;}
	}
	public float DefensePower{
		get{return defensePower;}
		set{defensePower = value;}
	}
	
	public int AttackParticleID{
		get{return attackParticleID;}
		set{attackParticleID = value;}
	}
	
	public int AttackEffectID{
		get{return attackEffectID;}
		set{attackEffectID = value;}
	}
	
	public Transform Trans{
		get{return trans;}
		set{trans = value;}
	}
	
	/// <summary>
	/// The state and animation-state fields declared above are only read or written through these
	/// overrides, so each subclass decides how a new index is applied.
	/// </summary>
	public abstract int getState();
	public abstract void setState(int indexState);
	
	public abstract int getStateAni();
	public abstract void setStateAni(int indexStateAni);
	public abstract void setStateAni(int indexStateAni, float playTime);
}
