/*
 * Shows one of two character skins by gender and reads a saved body texture name. A gender of
 * exactly 2 turns on the children under "T:Sunny_Skin" and turns off those under "T:Tommy_Skin";
 * any other value does the reverse.
 */
using UnityEngine;

public class chSelect : MonoBehaviour
{
    public	int			gender;
    private	Texture2D	bodymap;
    public	Material matTommy;
    public	Material matSunny;
    public string PATH = "tsmap/";
    // Use this for initialization
    void Start () {
        selectCH ();
    }

    public void selectCH()
    {
        if (gender != 2) {
            // transform.Find returns null when the child does not exist, and iterating null throws
            // NullReferenceException.
            foreach (Transform child in transform.Find("T:Sunny_Skin")) {
                child.gameObject.active = false;
            }
            foreach (Transform child in transform.Find("T:Tommy_Skin")) {
                child.gameObject.active = true;
            }
        } else {
            foreach (Transform child in transform.Find("T:Sunny_Skin")) {
                child.gameObject.active = true;
            }
            foreach (Transform child in transform.Find("T:Tommy_Skin")) {
                child.gameObject.active = false;
            }
        }
    }

    public void	refreshTS()
    {
        string mapName;
        if (gender != 2) {
            // The texture name comes from PlayerPrefs with a default, so a first run still gets a
            // path.
            mapName=PlayerPrefs.GetString("tommymapname","TBody01");
            // The assignment loads the texture under PATH; the condition uses Unity's object test,
            // which is false when the load returns nothing.
            if(bodymap=(Texture2D)Resources.Load(PATH+mapName))
            {
            }
        } else {
            mapName=PlayerPrefs.GetString("sunnymapname","SBody01");
            if(bodymap=(Texture2D)Resources.Load(PATH+mapName))
            {
            }
        }
    }
}
