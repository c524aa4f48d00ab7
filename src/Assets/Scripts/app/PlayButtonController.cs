/*
 * Animated scene-change button: Start records a shown position and a hidden one offset by
 * addHidePosit, then slides the button in. setState tweens between the two with iTween and passes
 * the new state as a string to moveComplete. On STATE_GOTOSCENE, moveComplete loads sceneName, or
 * quits when it is empty. pressGotoScene also hides the board and the main menu list so they leave
 * together.
 */
using UnityEngine;

public class PlayButtonController : MonoBehaviour 
{	
	private const string className = "PlayButtonController";
	
	public const int STATE_SHOW 	= 0;
	public const int STATE_HIDE 	= 1;
	public const int STATE_GOTOSCENE= 2;
	/// <summary>
	/// Starts as STATE_HIDE so that Start's setState(STATE_SHOW) passes the same-state check and
	/// plays the slide-in.
	/// </summary>
	private int state = STATE_HIDE; 
	
	Vector3 showPosit;
	Vector3 hidePosit;
	
	public Vector3 addHidePosit;
	
	public Camera uiCamera;
	
	public bool fixedPositFlag;
	public float fixedWidth;
	public float fixedHeight;
	
	Transform trans;
	
	
	
	public string sceneName;
	
	public tk2dSprite buttonSprite;
	
	string[] buttonSpriteName = new string[]{ "play_icon", "play_icon2", "play_icon3" };
	
	void Awake()
	{
		int chapter = GameDataManager.getChapter();
		// getChapter must return 1 to 3: chapter 1 picks play_icon and 3 picks play_icon3, while
		// any other value falls outside the array.
		buttonSprite.SetSprite( buttonSpriteName[chapter - 1] );
	}
	
	// Use this for initialization
	void Start () 
	{
		// trans is cached before setPositObj and setState, which both use it.
		trans = transform;
		
		if( fixedPositFlag == true )
		{
			setPositObj( fixedWidth, fixedHeight, addHidePosit );
		}
		else
		{
			setPositObj(	addHidePosit );
		}
		
		setState( STATE_SHOW );
	}

	public int getState()
	{
		return state;
	}
	public void setState( int index )
	{
		// Repeating the current state does nothing, so a second press cannot restart the tween.
		if( state == index )
		{
			return;
		}
		state = index;
		switch( state )
		{
		case STATE_SHOW :
			
			trans.position = hidePosit;
			iTween.MoveTo(gameObject,	iTween.Hash(	"position",	showPosit	,
													"easeType",	"easeOutCubic"		,
													"time",		1.0f		,
													"delay",	0					,
													"oncompletetarget", gameObject	,	
													"onComplete", "moveComplete"	,
													"onCompleteParams", ""+state ));
			break;
			
		case STATE_HIDE :
			
			trans.position = showPosit;
			iTween.MoveTo(gameObject,	iTween.Hash(	"position",	hidePosit	,
													"easeType",	"easeOutCubic"	,
													"time",		1.0f	,
													"delay",	0				,
													"oncompletetarget", gameObject	,	
													"onComplete", "moveComplete"	,
													"onCompleteParams", ""+state));
			break;
		// Moves the same way as STATE_HIDE; only moveComplete tells them apart, by the state
		// string.
		case STATE_GOTOSCENE :
			
			trans.position = showPosit;
			iTween.MoveTo(gameObject,	iTween.Hash(	"position",	hidePosit	,
													"easeType",	"easeOutCubic"	,
													"time",		1.0f	,
													"delay",	0				,	
													"oncompletetarget", gameObject	,	
													"onComplete", "moveComplete",
													"onCompleteParams", ""+state));
			break;
		}
	}
	
	public void moveComplete( string index )
	{
		Util.print( className, "moveComplete()"+index );
		
		// The state arrives as the string built by ""+state in setState, for example "2" for
		// STATE_GOTOSCENE.
		int indexState = int.Parse( index );
		
		switch( indexState )
		{
		case STATE_SHOW:
			
			break;
		case STATE_HIDE:
			
			break;
		case STATE_GOTOSCENE:
			if( sceneName.Length == 0 )
			{
				Application.Quit();
			}
			else
			{
				LoadScene( sceneName );
			}
			break;
		}
	}
	
	
	public void LoadScene(string name)
	{
		Application.LoadLevelAsync(name);
	}
	
	
	public void pressGotoScene()
	{
		if( sceneName.Equals("scene_stage") == true )
		{
			GameDataManager.setSelectStagePage( 0 );
			
			GameObject objSoundController = GameObject.Find( "sound" );
			GameSoundManager soundManager = objSoundController.GetComponent<GameSoundManager>();
			soundManager.playEffect( 63 );
		}

		setState( STATE_GOTOSCENE );
		
		GameObject objBoard = GameObject.Find( "board" );
		if( objBoard != null )
		{
			BoardController boardController = objBoard.GetComponent<BoardController>();
			boardController.setState(BoardController.STATE_HIDE);
		}
		
		GameObject objMain = GameObject.Find( "UI_MAIN" );
		if( objMain != null )
		{
			MainController mainController = objMain.GetComponent<MainController>();
			mainController.setListHide();
		}
	}
	
	public void setPositObj( float widthPosit, float heightPosit, Vector3 addHidePosit )
	{
		// The fractions are of the screen size. For example, fixedWidth 0.5 and fixedHeight 0.25
		// on an 800x480 screen give the pixel point (400, 120), which uiCamera converts to world
		// space; z is kept from the current position.
		Vector3 viewport = uiCamera.ScreenToWorldPoint(new Vector3( Screen.width *widthPosit
							 										,Screen.height* heightPosit
							 										, 0 ) );
		trans.position = new Vector3(	viewport.x
										, viewport.y
										, trans.position.z );

		showPosit	= trans.position;
		
		hidePosit 	= showPosit + addHidePosit;
	}
	
	public void setPositObj( Vector3 addHidePosit )
	{
		showPosit	= gameObject.transform.position;
		
		hidePosit 	= showPosit + addHidePosit;
	}
}
