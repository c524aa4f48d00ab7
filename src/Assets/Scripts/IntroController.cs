/*
 * Runs the intro scene: it fades a language-specific list of text lines in and out on request,
 * keeps the screen awake and loads the next scene when the intro animation ends. Start chooses the
 * list for the saved language and takes the first line's color as the start color for fade-ins.
 * showTextN and hideTextN choose the current line and reset its color, and Update moves its alpha
 * at COLOR_ALPHA_DEFAULT per second until it reaches 1 or 0.
 */
using System;
using UnityEngine;

public class IntroController : MonoBehaviour
{
	private const string className = "IntroController";
	
	private const int STATE_NONE = 0;
	private const int STATE_SHOW_TEXT = 1;
	private const int STATE_HIDE_TEXT = 2;
	private int state;
	
	public String sceneName;
	
	private bool firstFlag = true;
	public tk2dTextMesh[] textListKorea;
	public tk2dTextMesh[] textListEnglish;
	public tk2dTextMesh[] textListChina;
	public tk2dTextMesh[] textListJapan;
	private tk2dTextMesh[] textList;
	private Color32 baseColor;
	
	private int indexText;
	
	// Use this for initialization
	void Start ()
	{
		
		int language = GameDataManager.getLanguage();
		switch(language){
			case Constant.LANGUAGE_ID_KOREA:
				textList = textListKorea;
				break;
			case Constant.LANGUAGE_ID_ENGLISH:
				textList = textListEnglish;
				break;
			case Constant.LANGUAGE_ID_CHINA:
				textList = textListChina;
				break;
			case Constant.LANGUAGE_ID_JAPAN:
				textList = textListJapan;
				break;
		}
		// The first line's scene color is the start color of every fade-in; with no matching
		// language the fallback is transparent black.
		baseColor = (Color32)(textList != null ? textList[0].color : new Color(0,0,0,0));
		Util.print(className,"baseColor::"+baseColor.ToString());

		checkBgm(Constant.BGM_ID_1);
		checkSound();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(firstFlag){
			// Set on the first frame only, so from here on the device screen is kept from dimming
			// or sleeping.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			firstFlag = false;
			GameDataManager.loadingDataInfo();
		}
		
		// indexText must be a valid index of textList; the showTextN and hideTextN methods set it
		// to 0 through 3.
		if(state == STATE_SHOW_TEXT){
			if(textList[indexText].color.a < 1.0f){
				textList[indexText].color += new Color(0,0,0,Constant.COLOR_ALPHA_DEFAULT * Time.deltaTime);
				textList[indexText].Commit();
			}
		}else if(state == STATE_HIDE_TEXT){
			if(textList[indexText].color.a > 0.0f){
			
				textList[indexText].color -= new Color(0,0,0,Constant.COLOR_ALPHA_DEFAULT * Time.deltaTime);
				textList[indexText].Commit();
			}
		}
		// Escape, which is also the Android back key, quits the app from the intro.
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.Quit();
		}
	}
	
	public void LoadScene (string name)
	{
		Application.LoadLevelAsync(name);
	}
	
	public void pressGotoEasterEgg(){
		Application.LoadLevelAsync("scene_easteregg");
	}
	
	/// <summary>
	/// Plays the click sound through the object made by checkSound, then loads sceneName;
	/// pressGotoScene2 loads the same scene without the sound.
	/// </summary>
	public void pressGotoScene(){
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		LoadScene(sceneName);
	}
	public void pressGotoScene2(){
		LoadScene(sceneName);
	}
	
	/// <summary>
	/// Reached through an animateComplete message, for instance from AnimationActionEvent, so the
	/// intro moves on without a click sound when its animation ends.
	/// </summary>
	public void animateComplete(){
		pressGotoScene2();
	}
	//-------------------------------------------------------
	public void setState(int indexState){
		state = indexState;
		switch (state) {
		case STATE_SHOW_TEXT:
			break;
		case STATE_HIDE_TEXT:
			break;
		}		
	}

	public void showText1(){
		indexText = 0;
		setTextShow(indexText);
	}
	public void showText2(){
		indexText = 1;
		setTextShow(indexText);
	}
	public void showText3(){
		indexText = 2;
		setTextShow(indexText);
	}
	public void showText4(){
		indexText = 3;
		setTextShow(indexText);
	}
	
	private void setTextShow(int index){
		// The fade-in starts from baseColor; if that color already has alpha 1, Update has nothing
		// to do and the line simply appears.
		textList[indexText].color = baseColor;
		Util.print(className,"textList[indexText].color::"+textList[indexText].color.ToString());
		setState(STATE_SHOW_TEXT);
	}
	
	public void hideText1(){
		indexText = 0;
		setTextHide(indexText);
	}
	public void hideText2(){
		indexText = 1;
		setTextHide(indexText);
	}
	public void hideText3(){
		indexText = 2;
		setTextHide(indexText);
	}
	public void hideText4(){
		indexText = 3;
		setTextHide(indexText);
	}
	
	private void setTextHide(int index){
		// Resets the line to opaque white before fading it out, so a hidden line fades from white
		// whatever its tint was.
		textList[indexText].color = Color.white;
		Util.print(className,"setTextHide[indexText].color::"+textList[indexText].color.ToString());
		setState(STATE_HIDE_TEXT);
	}
	

	/// <summary>
	/// Reuses the existing bgm object, or instantiates the Resources prefab under the name bgm so
	/// later lookups find it.
	/// </summary>
	public void checkBgm(int bgmID){
		
		GameObject obj = GameObject.Find("bgm");
		if(obj != null){
			BgmController bgmController = obj.GetComponent<BgmController>();
			bgmController.setBgm(bgmID);
		}else{
					
			obj = (GameObject) Resources.Load("bgm");
			if(obj != null){
				GameObject bgmObj = (GameObject) GameObject.Instantiate(obj);
				if(bgmObj != null){
					bgmObj.name = "bgm";
					BgmController bgmController = bgmObj.GetComponent<BgmController>();
					if(bgmController != null){
						bgmController.setBgm(bgmID);
					}else{
						Util.print(className,"can't find bgmController");
					}
					
				}else{
					Util.print(className,"can't find obj");
				}
			}else{
				Util.print(className,"can't find bgmObj");
			}
		}
	}
	
	public void checkSound(){
		GameObject soundObj = GameObject.Find("sound");
		if(soundObj == null){
			GameObject obj = (GameObject) Resources.Load("sound");
			if(obj != null){
				GameObject obj2 = (GameObject) GameObject.Instantiate(obj);
				if(obj2 != null){
					obj2.name = "sound";
				}
			}
		}
	}
}
