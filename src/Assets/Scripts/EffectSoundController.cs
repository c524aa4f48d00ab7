/*
 * Effect-sound volume panel. The plus and minus buttons play a click, step the stored volume by
 * 0.2 and redraw the bars. refreshSoundBar first has GameSoundManager reapply the volume. Unlike
 * the music panel, the click here plays before the value changes.
 */
using UnityEngine;

public class EffectSoundController : MonoBehaviour {

	private const string className="EffectSoundController";
	
	private const float soundGap=0.2f;
	
	private const string soundBarOnName="fxsound_bar_on";
	
	private const string soundBarOffName="sound_bar_off";
	
	public tk2dSprite[] barList;
	
	void Start () {
		refreshSoundBar();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void pressButtonEffectSoundPlus(){
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		Util.print(className,"pressButtonEffectSoundPlus()");
		
		float value=GameDataManager.getEffectSoundValue();
		
		value+=soundGap;
		
		// The volume is capped at 1.0.
		if(value>1.0f){
			value=1.0f;
		}
		
		GameDataManager.setEffectSoundValue(value);
		
		refreshSoundBar();
	}
	
	public void pressButtonEffectSoundMinus(){
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		Util.print(className,"pressButtonEffectSoundMinus()");
		
		float value=GameDataManager.getEffectSoundValue();
		value-=soundGap;
		
		// Values below 0.1 snap to 0, so a tiny leftover after repeated steps still reaches mute.
		if(value<0.1f){
			value=0.0f;
		}
		
		GameDataManager.setEffectSoundValue(value);
		
		refreshSoundBar();
	}
	
	public void refreshSoundBar(){
		
		GameObject.Find("sound").GetComponent<GameSoundManager>().refreshVolume();
		float effectSoundValue=GameDataManager.getEffectSoundValue();
		
		// One bar per 0.2 of volume. For example, 0.6 gives about 6/2 = 3 lit bars.
		int onCount=(int)(effectSoundValue*10.0f)/2;
		
		Util.print(className,"bgsoundValue::"+effectSoundValue+"bgSoundValue Count::"+onCount+":soundGap:"+soundGap);
		
		for(int i=0;i<barList.Length;i++){
			
			if(i<onCount){
				barList[i].SetSprite(soundBarOnName);
			}else{
				barList[i].SetSprite(soundBarOffName);
			}
			
		}
		
	}
	
}
