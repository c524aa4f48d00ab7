using UnityEngine;

// the stage scene's controller: sound and bgm as on the main menu, the first visit's tutorial, Escape, leaving
public class StageUIController : MainController
{
	private const string className = "StageUIController";

	public const int STATE_EVENT = 1;

	public PopupTutorialStageController popupTutorialStage;

	void Awake()
	{
		// Records the scene before anything else on the stage reads it.
		GameDataManager.setPlayScene( "scene_stage" );
		checkSound();	// before the doors' Start looks it up
	}

	void Start ()
	{
		checkBgm( Constant.BGM_ID_1 );

		// The tutorial opens at step 0 only while the stage tutorial flag is set.
		if( GameDataManager.getTutorialStage() )
		{
			popupTutorialStage.setState( PopupController.STATE_SHOW );
			popupTutorialStage.setStep( 0 );
		}
	}

	void Update ()
	{
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			// Escape acts like the back button and needs an object named "go_back".
			GameObject.Find( "go_back" ).GetComponent<ShowHideButtonController>().pressGotoScene();
		}
	}

	public void setState( int indexState )
	{
		Util.print( className, "setState()"+indexState );
		// Only STATE_EVENT loads the game scene; other values are just logged.
		if( indexState == STATE_EVENT )
		{
			Application.LoadLevelAsync( "scene_game" );
		}
	}

	public void gotoBuyScene()
	{
		Application.LoadLevelAsync( "scene_buy" );
	}
}
