/*
 * Keeps a field character cycling through its animations without end. Each of idle, walk, attack
 * and jump plays once, and a coroutine starts the next one when the clip's length has passed.
 * setStateAniTree breaks out of this cycle by stopping the coroutines and playing one clip back
 * and forth.
 */
using UnityEngine;
using System.Collections;

public class StageFieldChController : MonoBehaviour {
	
	private const string className = "StageFieldChController";
	
	public const int ANI_IDLE = 0;
	public const int ANI_WALK = 1;
	public const int ANI_ATTACK = 2;
	public const int ANI_JUMP = 3;
	
	protected int stateAni = 0;
	public GameObject aniObj = null;
	protected string[] aniList;
	
	private Transform trans;
	private Vector3 rotateSpeed = new Vector3(0, 90, 0);
	
	// Use this for initialization
	void Awake () {
		trans = transform;
		
		int _aniCount = aniObj.animation.GetClipCount();
		aniList = new string[_aniCount];
		int _i = 0;
		foreach(AnimationState _a in aniObj.animation){
			Util.print(className, "aniList:" + _i + ":=" + _a.name);
			aniList[_i] = _a.name;
			_i++;
		}
	}
	
	void Start () {
		setStateAni(ANI_IDLE);
	}
	
	void LateUpdate () {
	}
	
	public void setStateAni(int indexStateAni){
		stateAni = indexStateAni;
		
		aniObj.animation.wrapMode = WrapMode.Once;
		aniObj.animation.CrossFade(aniList[stateAni]);
		
		StartCoroutine( completeAni( stateAni, aniObj.animation[aniList[stateAni]].length ) );
	}
	
	/// <summary>
	/// Stopping the coroutines first keeps a pending completeAni from switching the animation back
	/// to the cycle.
	/// </summary>
	public void setStateAniTree(int indexStateAni){
		stateAni = indexStateAni;
		StopAllCoroutines();
		
		aniObj.animation.wrapMode = WrapMode.PingPong;
		aniObj.animation.CrossFade(aniList[stateAni]);
		
	}
	
	protected IEnumerator completeAni(int indexState, float aniTime) 
	{
		yield return new WaitForSeconds(aniTime);
		aniObj.animation.Stop();
			
		// Unlike the stage version, idle leads on to walk here, so the four states repeat for as
		// long as the object lives.
		switch(indexState){
			case ANI_IDLE:
				setStateAni(ANI_WALK);
				break;
			case ANI_WALK:
				setStateAni(ANI_ATTACK);
				break;
			case ANI_ATTACK:
				setStateAni(ANI_JUMP);
				break;
			case ANI_JUMP:
				setStateAni(ANI_IDLE);
				break;
		}
	}
}
