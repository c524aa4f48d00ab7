/*
 * Base controller for a character standing on the stage screen. Start collects the names of
 * aniObj's animation clips. A tree plays its first clip back and forth. Other characters first get
 * their look from refreshCharacter, which subclasses may replace, and then start at idle.
 * refreshCharacter turns the hero level into one of three looks: a texture on a material loaded
 * from Resources, or a sprite for trees. A non-idle animation plays once, and a coroutine then
 * chains walk, attack, jump and back to idle.
 */
using UnityEngine;
using System.Collections;

public class StageChController : MonoBehaviour {
	
	private const string className = "StageChController";
	
	public const int ANI_IDLE = 0;
	public const int ANI_WALK = 1;
	public const int ANI_ATTACK = 2;
	public const int ANI_JUMP = 3;
	
	public const string PATH = "friendmap/";
	public const string PATH_MATERIAL = "friendmaterial/";
	protected int stateAni = 0;
	public GameObject aniObj = null;
	protected string[] aniList;
	
	private Transform trans;
	private Vector3 rotateSpeed = new Vector3(0, 90, 0);
	
	public bool isTree;
	
	public int HERO_ID = 0;
	
	
	private Texture2D bodymap;
	
	private Material materialBody;
	
	private SkinnedMeshRenderer[] skinnedMeshRenderer;
	
	protected tk2dSprite treeSprite;
	
	// Use this for initialization
	void Start () {
		trans = transform;
		
		// aniList keeps the order in which the Animation component lists its clips. The ANI_
		// constants index into it, so the clip order must match them.
		int _aniCount = aniObj.animation.GetClipCount();
		aniList = new string[_aniCount];
		int _i = 0;
		foreach(AnimationState _a in aniObj.animation){
			Util.print(className, "aniList:" + _i + ":=" + _a.name);
			aniList[_i] = _a.name;
			_i++;
		}
		
		if(isTree){
			setStateAniTree(ANI_IDLE);
		}else{
			refreshCharacter();
			
			setStateAni(ANI_IDLE);
		}
		
	}
	
	public virtual void refreshCharacter(){
		Util.print(className, "refreshCharacter:startTime:" + Time.fixedTime);
		int _heroLevel = GameDataManager.getHeroLevel(HERO_ID);
		// Tens of levels choose the texture column, capped at 2. Example: level 9 gives 0, level
		// 25 gives 2, and level 37 also gives 2.
		_heroLevel /= 10;
		if(_heroLevel > 2) _heroLevel = 2;
		if(!isTree){
			if(materialBody == null){
				materialBody = Resources.Load(PATH_MATERIAL + GameDataManager.FRIEND_MATERIAL[HERO_ID]) as Material;
			}
		}else{
			if(treeSprite == null){
				treeSprite = aniObj.GetComponent<tk2dSprite>();
			}
		}

		if(!isTree){
			// The texture is assigned inside the condition. When loading returns nothing, the
			// material keeps whatever texture it had before.
			if(bodymap = Resources.Load(PATH + GameDataManager.FRIEND_TEXTURE[HERO_ID, _heroLevel]) as Texture2D){
				materialBody.SetTexture("_MainTex", bodymap);
			}
		}else{
			treeSprite.SetSprite(GameDataManager.FRIEND_TEXTURE[HERO_ID, _heroLevel]);
		}
		
		Util.print(className, "refreshCharacter:endTime:" + Time.fixedTime);
	}
	
	public void setStateAni(int indexStateAni){
		stateAni = indexStateAni;
		
		// Idle loops and starts no coroutine, so the chain stops once it reaches idle.
		if(stateAni == ANI_IDLE){
			aniObj.animation.wrapMode = WrapMode.Loop;
			aniObj.animation.CrossFade(aniList[stateAni]);
		}else{
			aniObj.animation.wrapMode = WrapMode.Once;
			aniObj.animation.CrossFade(aniList[stateAni]);
			
			// The coroutine waits exactly the clip's length before moving on to the next state.
			StartCoroutine( completeAni( stateAni, aniObj.animation[aniList[stateAni]].length ) );
		}
	}
	
	public void setStateAniTree(int indexStateAni){
		stateAni = indexStateAni;
		
		aniObj.animation.wrapMode = WrapMode.PingPong;
		aniObj.animation.CrossFade(aniList[stateAni]);
		
	}
	
	protected IEnumerator completeAni(int indexState, float aniTime) 
	{
		yield return new WaitForSeconds(aniTime);
		aniObj.animation.Stop();
		
		// The chain runs from walk to attack, then jump, then idle, where it ends because idle is
		// set to loop.
		switch(indexState){
			case ANI_IDLE:
				setStateAni(ANI_IDLE);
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
