/*
 * Shows the message objects of the current language and hides those of the other two. A language
 * other than Korean, English or Chinese, such as LANGUAGE_ID_JAPAN, hides all three lists.
 */
using UnityEngine;

public class MsgController : MonoBehaviour
{
	private const string className = "MsgController";
	
	public GameObject[] msgListKorea;
	public GameObject[] msgListEnglish;
	public GameObject[] msgListChina;
	
	public void refreshLanguage()
	{
		int language = GameDataManager.getLanguage();
		Util.print(className,"refreshLanguage():"+language);
		
		setActiveList(language == Constant.LANGUAGE_ID_KOREA, msgListKorea);
		setActiveList(language == Constant.LANGUAGE_ID_ENGLISH, msgListEnglish);
		setActiveList(language == Constant.LANGUAGE_ID_CHINA, msgListChina);
	}
	
	private void setActiveList(bool flag, GameObject[] list)
	{
		for(int i = 0;i < list.Length;i++){
			list[i].SetActiveRecursively(flag);
		}
	}
}
