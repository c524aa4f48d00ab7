/*
 * Background-music volume panel. The plus and minus buttons step the stored volume by 0.2, play a
 * click, and redraw the bar sprites. refreshSoundBar also tells the BgmController on the object
 * named "bgm" to reapply the volume. Start draws the bars once.
 */
using UnityEngine;

public class BgSoundController : MonoBehaviour {

	private const string className="BgSoundController";
	
	private const float soundGap=0.2f;
	
	private const string soundBarOnName="bgsound_bar_on";
	
	private const string soundBarOffName="sound_bar_off";
	
	public tk2dSprite[] barList;
	
	void Start () {
		refreshSoundBar();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void pressButtonBgSoundPlus(){
		Util.print(className,"pressButtonBgSoundPlus()");
		
		float bgSoundValue=GameDataManager.getBgSoundValue();
		
		bgSoundValue+=soundGap;
		
		// The volume is capped at 1.0, so repeated presses at full volume keep it at 1.0.
		if(bgSoundValue>1.0f){
			bgSoundValue=1.0f;
		}
		
		GameDataManager.setBgSoundValue(bgSoundValue);
		
		
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		
		refreshSoundBar();
		
	}
	
	public void pressButtonBgSoundMinus(){
		Util.print(className,"pressButtonBgSoundMinus()");
		
		float bgSoundValue=GameDataManager.getBgSoundValue();
		bgSoundValue-=soundGap;
		
		// Any result below 0.1 snaps to exactly 0, so a small leftover fraction after repeated
		// subtractions still reaches silence.
		if(bgSoundValue<0.1f){
			bgSoundValue=0.0f;
		}
		
		GameDataManager.setBgSoundValue(bgSoundValue);
		
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		
		refreshSoundBar();
	}
	
	public void refreshSoundBar(){
	
		float bgSoundValue=GameDataManager.getBgSoundValue();
		
		GameObject.Find("bgm").GetComponent<BgmController>().refreshBgmVolume();
		
		// Each lit bar stands for 0.2 of volume. For example, 1.0 gives 10/2 = 5 bars, and 0.4
		// gives 4/2 = 2 bars.
		int onCount=(int)(bgSoundValue*10.0f)/2;
		
		Util.print(className,"bgsoundValue::"+bgSoundValue+"bgSoundValue Count::"+onCount+":soundGap:"+soundGap);
		
		// Bars with an index below onCount use the lit sprite, and the rest use the off sprite.
		// Any bars beyond five are never lit.
		for(int i=0;i<barList.Length;i++){
			
			if(i<onCount){
				barList[i].SetSprite(soundBarOnName);
			}else{
				barList[i].SetSprite(soundBarOffName);
			}
			
		}
		
	}
	
}
