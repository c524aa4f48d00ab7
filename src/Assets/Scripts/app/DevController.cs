/*
 * Debug panel whose mode picks what infotext shows: mode 0 the level of HERO_TS, mode 1 the
 * cleared stage count, mode 2 nothing. The buttons raise those values by one and redraw, or set
 * the coin total.
 */
using UnityEngine;

public class DevController : MonoBehaviour 
{
	private const int MODE_TOMMY_UPGRADE = 0;
	private const int MODE_STAGE_CLEAR	 = 1;
	private const int MODE_PLUS_COIN	 = 2;
	
	public tk2dTextMesh infotext;
	
	public int mode;
	
	// Use this for initialization
	void Start () 
	{
		refreshInfo();
	}
	
	public void refreshInfo()
	{
		switch( mode )
		{
			case MODE_TOMMY_UPGRADE :
				infotext.text = GameDataManager.getHeroLevel( GameDataManager.HERO_TS ).ToString();
				infotext.Commit();
				break;
			case MODE_STAGE_CLEAR :
				infotext.text = GameDataManager.getClearStage().ToString();
				infotext.Commit();
				break;
			case MODE_PLUS_COIN :
				
				break;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void pressButtonTommyUpgrade()
	{
		GameDataManager.setHeroLevel( GameDataManager.HERO_TS, GameDataManager.getHeroLevel( GameDataManager.HERO_TS ) + 1 );
		refreshInfo();
	}
	
	public void pressButtonClearStage()
	{
		GameDataManager.setClearStage(GameDataManager.getClearStage() + 1);
		refreshInfo();
	}
	
	public void pressButtonPlusCoin()
	{
		// Sets the coin total to 150000 rather than adding to it, and does not redraw infotext.
		GameDataManager.setCoinScore(150000);
	}
}
