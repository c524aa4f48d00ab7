/*
 * Holds the state and data shared by the bullet classes: five integer state codes, the bullet's
 * id, type, target, attack figures and movement values, with properties for outside access.
 * Subclasses implement setState as their state machine and setInfo to set up a shot, and keep
 * their per-frame behaviour in their own LateUpdate.
 */
using UnityEngine;

public abstract class BulletController : MonoBehaviour { 
	private const string className = "BulletController";
	
	#region const
	/// <summary>
	/// In the subclasses shown, STATE_START launches the bullet, STATE_ON runs its main behaviour,
	/// and STATE_END is where most of them apply hits and remove the bullet.
	/// </summary>
	public const int STATE_INIT = 0;
	public const int STATE_START = 1;
	public const int STATE_ON = 2;
	public const int STATE_COMPLETE = 3;
	public const int STATE_END = 4;
	#endregion

	#region vars
	protected int bulletID;
	protected int type;
	protected GameObject targetObject;
	protected float attackPower;
	#endregion

	protected int attackParticleID;
	protected int attackEffectID;
	
	/// <summary>
	/// Subclasses position the bullet and measure their hit windows through this transform.
	/// </summary>
	protected Transform trans;
	
	protected Vector3 moveSpeed;
	protected float attackRange;
	protected float attackRangeFront;
	protected float attackRangeBack;
	protected int attackerLevel;
	protected float attackArea;
	
	protected float moveRange;
	
	#region metodos gets
	public int BulletID {
		get {
			return bulletID;
		}
		set {
			bulletID = value;
		}
	}
	
	public virtual int Type {
		get {
			return type;
		}
		set {
			type = value;
		}
	}
	
	public GameObject TargetObject { 
		get {
			return targetObject;
		}
		set {
			targetObject = value;
		}
	}
	
	public float AttackPower { 
		get {
			return attackPower;
		}
		set {
			attackPower = value;
		}
	}
	
	public int AttackParticleID {
		get {
			return attackParticleID;
		}
		set {
			attackParticleID = value;
		}
	}
	
	public int AttackEffectID {
		get {
			return attackEffectID;
		}
		set {
			attackEffectID = value;
		}
	}
	
	public Transform Trans {
		get {
			return trans;
		}
		set {
			trans = value;
		}
	}
	
	public Vector3 MoveSpeed {
		get {
			return moveSpeed;
		}
		set {
			moveSpeed = value;
		}
	}
	
	public float AttacRange {
		get {
			return attackRange;
		}
		set {
			attackRange = value;
		}
	}
	
	public float AttacRangeFront {
		get {
			return attackRangeFront;
		}
		set {
			attackRangeFront = value;
		}
	}
	
	public float AttacRangeBack {
		get {
			return attackRangeBack;
		}
		set {
			attackRangeBack = value;
		}
	}
	
	public int AttackerLevel {
		get {
			return attackerLevel;
		}
		set {
			attackerLevel = value;
		}
	}
	
	public float AttackArea {
		get {
			return attackArea;
		}
		set {
			attackArea = value;
		}
	}
	#endregion
	
	protected BulletManager bulletManager;
	protected ParticleManager particleManager;
	
	/// <summary>
	/// Holds one of the STATE_ constants; setState overrides assign it, and LateUpdate branches on
	/// it.
	/// </summary>
	protected int state;
	
	public abstract int getState();
	public abstract void setState(int indexState);
	
	public abstract void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue);
	/// <summary>
	/// Overload that also takes separate front and back range values.
	/// </summary>
	public abstract void setInfo(int typeValue, Vector3 startPosit, GameObject targetObjectValue, int attackerLevelV, float attackPowerValue, float rangeFront, float rangeBack);
	
	public abstract void enableBullet();
	public abstract void disableBullet();
}
