/*
 * Handles one answer button of the question popup shown before a purchase: it shows its answer
 * text and, when pressed, asks the PG popup to check selectAnswer. It then plays a sound effect
 * and either advances BuyController to the purchase confirm popup or hides all popups.
 */
using UnityEngine;

public class AnswerController : MonoBehaviour {
	
	
	private const string className = "BuyCoinController";
	
	public tk2dTextMesh answerTxt;
	
	/// <summary>
	/// Passed unchanged to checkAnswer when the button is pressed.
	/// </summary>
	public int selectAnswer;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	public void setAnswerInf( string answer )
	{
		answerTxt.text = answer;
		answerTxt.Commit();
	}
	
	public void pressButton()
	{
		PopupPGController pgController = GameObject.Find( "pgPopup" ).GetComponent<PopupPGController>();
		if( pgController != null )
		{
			BuyController buyController = GameObject.Find( "UI_BUY" ).GetComponent<BuyController>();
			
			if( pgController.checkAnswer( selectAnswer ) == true )
			{
				GameObject.Find( "sound" ).GetComponent<GameSoundManager>().playEffect( 9 );
				if( buyController != null )
				{
					buyController.setState( BuyController.STATE_BUY_CONFORM_POPUP );
				}
			}
			else
			{
				GameObject.Find( "sound" ).GetComponent<GameSoundManager>().playEffect( 10 );
				if( buyController != null )
				{
					buyController.setPopupAllHide();
				}
			}
		}
	}
}
