/*
 * Language picker. Each button plays a click, stores a language ID and calls refreshFocus.
 * refreshFocus makes MsgController reload its text, then moves the focus marker over the chosen
 * language's object. The stored language ID is used directly as an index into three positions
 * ordered korea, english, china, so the IDs must be 0 to 2 in that order.
 */
using UnityEngine;

public class LanguageController : MonoBehaviour {

	private const string className="LanguageController";
	
	private GameObject focus;
	
	private int indexLanguage;
	
	private Vector3[] focusPosit=new Vector3[3];
	
	void Start () {
		refreshFocus();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void pressButtonSelectKorea(){
		Util.print(className,"pressButtonSelectKorea()");
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		GameDataManager.setLanguage(Constant.LANGUAGE_ID_KOREA);
		
		refreshFocus();
	}
	
	public void pressButtonSelectUSA(){
		Util.print(className,"pressButtonSelectUSA()");
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		GameDataManager.setLanguage(Constant.LANGUAGE_ID_ENGLISH);
		
		refreshFocus();
	}
	
	public void pressButtonSelectChina(){
		Util.print(className,"pressButtonSelectChina()");
		GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(Constant.EFFECT_ID_BUTTON_CLICK);
		GameDataManager.setLanguage(Constant.LANGUAGE_ID_CHINA);
		
		refreshFocus();
	}
	
	public void refreshFocus(){

		// Scene objects are found by name on every call, so objects named "MsgControl", "korea",
		// "english", "china" and "language_focus" must exist whenever this runs, including from
		// Start.
		GameObject.Find("MsgControl").GetComponent<MsgController>().refreshLanguage();
		
		focusPosit[0]=GameObject.Find("korea").transform.position;
		focusPosit[1]=GameObject.Find("english").transform.position;
		focusPosit[2]=GameObject.Find("china").transform.position;
		
		focus=GameObject.Find("language_focus");
		indexLanguage=GameDataManager.getLanguage();
		Util.print(className,"getLanguage():"+indexLanguage);
		
		// Only x and y move, and the marker keeps its own z.
		focus.transform.position=new Vector3(focusPosit[indexLanguage].x,focusPosit[indexLanguage].y,focus.transform.position.z);
		
	}
	
}
