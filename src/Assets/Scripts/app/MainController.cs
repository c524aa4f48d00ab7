/*
 * Sets up the main menu scene. Awake records scene_main as the play scene, Start makes sure the
 * shared sound and bgm objects exist and starts BGM_ID_1, and Escape quits the application.
 * PlayButtonController calls setListHide when a scene change begins, and it slides every listed
 * button that is currently shown out to its hidden position.
 */
using UnityEngine;

public class MainController : MonoBehaviour
{
	public GameObject[] objList;

	private const string className = "MainController";
	
	void Awake()
	{
		GameDataManager.setPlayScene( "scene_main" );
	}

	// Use this for initialization
	void Start () 
	{
		checkSound();
		checkBgm( Constant.BGM_ID_1 );
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			Application.Quit();
		}
	}
	
	public void setListHide()
	{
		// Each entry is treated as a ShowHideButtonController if it has one, otherwise as a
		// PlayButtonController. Entries with neither are skipped, and buttons not in STATE_SHOW
		// are left as they are.
		for( int i = 0 ; i < objList.Length ; i++ )
		{
			ShowHideButtonController showHideButtonController = objList[i].GetComponent<ShowHideButtonController>();
			if( showHideButtonController != null )
			{
				if( showHideButtonController.getState() == PlayButtonController.STATE_SHOW )
				{
					showHideButtonController.setState( PlayButtonController.STATE_HIDE );
				}
			}
			else
			{
				PlayButtonController playButtonController = objList[i].GetComponent<PlayButtonController>();
				if( playButtonController != null )
				{
					if( playButtonController.getState() == PlayButtonController.STATE_SHOW )
					{
						playButtonController.setState( PlayButtonController.STATE_HIDE );
					}
				}
			}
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
			// Without an existing bgm object, the prefab is loaded and instantiated, and the clone
			// is renamed to bgm so that GameObject.Find reuses it next time instead of creating
			// another.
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
