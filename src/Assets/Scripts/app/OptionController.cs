/*
 * Sets up the option scene: it records scene_option as the play scene, makes sure the shared sound
 * and bgm objects exist, starts BGM_ID_1 and shows the board. Escape presses the go_back button,
 * so the back key and the on-screen button leave the scene the same way.
 */
using UnityEngine;

public class OptionController : MonoBehaviour
{
	private const string className = "OptionController";
	
	BoardController boardController;
	
	void Start ()
	{
		GameDataManager.setPlayScene( "scene_option" );
		checkSound();
		checkBgm( Constant.BGM_ID_1 );
		
		// Requires a GameObject named board carrying a BoardController.
		boardController = GameObject.Find( "board" ).GetComponent<BoardController>();
		boardController.setState(BoardController.STATE_SHOW);
	}

	// Update is called once per frame
	void Update () 
	{
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			GameObject go = GameObject.Find( "go_back" );
			go.GetComponent<ShowHideButtonController>().pressGotoScene();
		}
	}
	
	//----------------------------------------------------
	// common
	//----------------------------------------------------
	public void checkBgm( int bgmID )
	{
		GameObject obj = GameObject.Find( "bgm" );
		if( obj != null )
		{
			//Bgm변경
			BgmController bgmController = obj.GetComponent<BgmController>();
			bgmController.setBgm( bgmID );
		}
		else
		{
			obj = (GameObject)Resources.Load("bgm");
			if( obj != null )
			{
				GameObject objBgmController = (GameObject)Instantiate( obj );
				if( objBgmController != null )
				{
					objBgmController.name = "bgm";
					BgmController bgmController = objBgmController.GetComponent<BgmController>();
					if( bgmController != null )
					{
						bgmController.setBgm( bgmID );
					}
					else
					{
						Util.print( className, "can't find bgmController" );
					}
				}
				else
				{
					Util.print( className, "can't find obj" );
				}
			}
			else
			{
				Util.print( className, "can't find bgmObj" );
			}
		}
	}
	
	public void checkSound()
	{
		// The sound object is created only when none is found, so later calls reuse it. The clone
		// is renamed so that this lookup finds it next time.
		GameObject obj = GameObject.Find( "sound" );
		if( obj == null )
		{
			obj = (GameObject)Resources.Load("sound");
			if( obj != null )
			{
				GameObject objBgmController = (GameObject)Instantiate( obj );
				if( objBgmController != null )
				{
					objBgmController.name = "sound";
				}
			}
		}
	}
}
