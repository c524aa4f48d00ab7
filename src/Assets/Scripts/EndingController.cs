/*
 * Runs the ending scene: it fades a language-specific sequence of text lines and a logo in and
 * out, fades in a pair of eye sprites on request, and opens the next popup when the ending
 * animation finishes. Start picks the list for the saved language, hides the other lists and makes
 * every line and the logo fully transparent. The public showTextN and hideTextN methods choose
 * which line is current (an index past the list means the logo) and reset its color. Update then
 * moves its alpha by COLOR_ALPHA_DEFAULT per second until it reaches 1 or 0.
 */
using System;
using UnityEngine;

public class EndingController : MonoBehaviour
{
	private const string className = "EndingController";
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
	/// <summary>
	/// Per-line colors read from the scene in Start; setTextHide restores these before a fade-out.
	/// </summary>
	private Color32[] baseColor;
	/// <summary>
	/// The baseColor values with alpha 0, used as the starting point of each fade-in.
	/// </summary>
	private Color32[] initColor;
	public tk2dSprite logo;
	private Color32 baseColorLogo;
	private Color32 initColorLogo;
	
	public tk2dSprite eye_left;
	public tk2dSprite eye_right;
	
	private int indexText;
	/// <summary>
	/// Set from outside through EyeFlag, for instance by the stage upgrade popup; once true, Update
	/// fades both eye sprites in.
	/// </summary>
	private bool eyeFlag = false;
	
	public bool EyeFlag
	{
		get 
		{
			return this.eyeFlag;
		}
		set 
		{
			eyeFlag = value;
		}
	}

	// Use this for initialization
	void Start ()
	{
		// The eyes start fully transparent so the EyeFlag fade begins from nothing.
		eye_left.color = new Color32(255,255,255,0);
		eye_right.color = new Color32(255,255,255,0);		
		
		// Only the chosen list stays active; the other three are deactivated along with all their
		// children.
		int language = GameDataManager.getLanguage();
		switch(language){
			case Constant.LANGUAGE_ID_KOREA:
				textList = textListKorea;
				setActiveList(false, textListEnglish);
				setActiveList(false, textListChina);
				setActiveList(false, textListJapan);
				break;
			case Constant.LANGUAGE_ID_ENGLISH:
				textList = textListEnglish;
				setActiveList(false, textListKorea);
				setActiveList(false, textListChina);
				setActiveList(false, textListJapan);
				break;
			case Constant.LANGUAGE_ID_CHINA:
				textList = textListChina;
				setActiveList(false, textListKorea);
				setActiveList(false, textListEnglish);
				setActiveList(false, textListJapan);
				break;
			case Constant.LANGUAGE_ID_JAPAN:
				textList = textListJapan;
				setActiveList(false, textListKorea);
				setActiveList(false, textListEnglish);
				setActiveList(false, textListChina);
				break;			
		}
		baseColorLogo = (Color32)logo.color;
		initColorLogo = new Color32(baseColorLogo.r,baseColorLogo.g,baseColorLogo.b,0);
		
		// Both arrays follow textList indices, so entry i of baseColor and initColor belongs to
		// textList[i].
		baseColor = new Color32[textList.Length];
		initColor = new Color32[textList.Length];
		for(int i = 0;i < textList.Length;i++){
			baseColor[i] = (Color32)textList[i].color;
			initColor[i] = new Color32(baseColor[i].r,baseColor[i].g,baseColor[i].b,0);
		}
		
		Util.print(className,"baseColor::"+baseColor.ToString());
		for(int i = 0;i < textList.Length;i++){
			textList[i].color = initColor[i];
			// Commit pushes the changed color into the text mesh.
			textList[i].Commit();
			Util.print(className,"colorvalue::"+textList[i].color.ToString());
		}
		logo.color = initColorLogo;
		checkBgm(Constant.BGM_ID_1);
		checkSound();
	}
	
	private void setActiveList(bool flag, tk2dTextMesh[] list)
	{
		for(int i = 0;i < list.Length;i++){
			list[i].gameObject.SetActiveRecursively(flag);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs once, on the first frame after Start.
		if(firstFlag){
			firstFlag = false;
			
			GameDataManager.loadingDataInfo();
		}
		if(eyeFlag){
			// Alpha grows by COLOR_ALPHA_DEFAULT per second of frame time, so a fade from 0 to 1
			// takes 1 / COLOR_ALPHA_DEFAULT seconds.
			if(eye_left.color.a < 1.0f){
				eye_left.color += new Color(0,0,0,Constant.COLOR_ALPHA_DEFAULT * Time.deltaTime);
				eye_right.color += new Color(0,0,0,Constant.COLOR_ALPHA_DEFAULT * Time.deltaTime);
			}
		}
		
		if(state == STATE_SHOW_TEXT){
			// An index past the last line stands for the logo: with four lines, showText5 sets
			// indexText to 4, and this branch then fades the logo in instead of a line.
			if(indexText < textList.Length){
				if(textList[indexText].color.a < 1.0f){
					
					textList[indexText].color += new Color(0,0,0,Constant.COLOR_ALPHA_DEFAULT * Time.deltaTime);
					textList[indexText].Commit();
				}
			}else{
				if(logo.color.a < 1.0f){
					logo.color += new Color(0,0,0,Constant.COLOR_ALPHA_DEFAULT * Time.deltaTime);
				}
			}
		}else if(state == STATE_HIDE_TEXT){
			if(indexText < textList.Length){
				if(textList[indexText].color.a > 0.0f){
				
					textList[indexText].color -= new Color(0,0,0,Constant.COLOR_ALPHA_DEFAULT * Time.deltaTime);
					textList[indexText].Commit();
				}
			}else{
				if(logo.color.a > 0.0f){
					logo.color -= new Color(0,0,0,Constant.COLOR_ALPHA_DEFAULT * Time.deltaTime);
				}
			}
		}
		
		// Escape, which is also the Android back key, leaves for sceneName at any time.
		if(Input.GetKeyDown(KeyCode.Escape)){
			pressGotoScene();
		}
	}
	
	public void LoadScene (string name)
	{
		Application.LoadLevelAsync(name);
	}

	
	public void pressGotoScene(){
		
		LoadScene(sceneName);
	}
	
	/// <summary>
	/// Called by name, for instance through AnimationActionEvent's animateComplete message. From
	/// chapter 3 on, the all-clear popup opens; otherwise the stage upgrade popup opens, and that
	/// popup moves the chapter on.
	/// </summary>
	public void animateComplete(){
		int chapter = GameDataManager.getChapter();
		if(chapter >= Constant.GAME_CHAPTER_3){
			GameObject.Find("popupAllclear").GetComponent<PopupAllClearController>().setState(PopupController.STATE_SHOW);
		}else{
			GameObject.Find("popupUpgradeStage").GetComponent<PopupUpgradeStageController>().setState(PopupController.STATE_SHOW);
		}
	}
	//-------------------------------------------------------
	public void setState(int indexState){
		// Only stores the state; Update reads it on each frame to decide which way the current
		// item fades.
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
	public void showText5(){
		indexText = 4;
		setTextShow(indexText);
	}
	
	/// <summary>
	/// Resets the current item to fully transparent so every fade-in starts from 0, then switches
	/// Update to fading in.
	/// </summary>
	private void setTextShow(int index){
		if(index < textList.Length){
			textList[indexText].color = initColor[indexText];
		}else{
			logo.color = initColorLogo;
		}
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
	public void hideText5(){
		indexText = 4;
		setTextHide(indexText);
	}
	
	/// <summary>
	/// Resets the current item to its scene color before Update starts lowering its alpha toward 0.
	/// </summary>
	private void setTextHide(int index){
		if(index < textList.Length){
			textList[indexText].color = baseColor[indexText];
			Util.print(className,"setTextHide[indexText].color::"+textList[indexText].color.ToString());
		}else{
			logo.color = baseColorLogo;
		}
		setState(STATE_HIDE_TEXT);
	}
	
	/// <summary>
	/// Reuses an object named bgm if one exists. Otherwise it instantiates the bgm prefab from
	/// Resources and renames it bgm, dropping the (Clone) suffix, so that later Find calls locate
	/// it instead of creating another.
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
	
	/// <summary>
	/// Same lookup-or-create steps for the sound object; other scripts fetch GameSoundManager
	/// through GameObject.Find("sound"), which depends on this name.
	/// </summary>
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
