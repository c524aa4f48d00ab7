/*
 * Finds world-space layout points for the info board when it starts. setLayout maps the screen's
 * left and right edges through the UI camera, then takes the midpoint between each edge and its
 * nearer marker.
 */
using UnityEngine;

public class InfoBoardController : MonoBehaviour {

	private const string className = "InfoBoardController";
	
	public	Camera uiCamera;
	public	GameObject infoPositLeft;
	public	GameObject infoPositRight;
	
	// Use this for initialization
	void Start () {
		setLayout();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	public	void setLayout(){
		Vector3 posit1 = uiCamera.ScreenToWorldPoint(new Vector3(Screen.width*0.0f, 0, 0));
		Vector3 posit2 = uiCamera.ScreenToWorldPoint(new Vector3(Screen.width*1.0f, 0, 0));
		
		// Example: an edge at x -4 and a marker at x -2 give -3.
		Vector3 posit3 = new Vector3(infoPositLeft.transform.position.x - (infoPositLeft.transform.position.x-posit1.x)/2, 0, 0);
		Vector3 posit4 = new Vector3(infoPositRight.transform.position.x + (posit2.x-infoPositRight.transform.position.x)/2, 0, 0);
	}
}
