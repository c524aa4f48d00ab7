/*
 * Places the pause button on the x given by 96% of the screen width through the UI camera, and
 * keeps its scene y and z. setVisible slides it between that spot and 0.3 units above it over half
 * a second; Start slides it in.
 */
using UnityEngine;

public class PauseController : MonoBehaviour {
	private const string className = "PauseController";
	public Camera uiCamera;

	private Vector3 positShow;
	private Vector3 positHide;

	// Use this for initialization
	void Start () {

		Vector3 xpos = uiCamera.ScreenToWorldPoint(new Vector3((float)Screen.width*0.96f, (float)Screen.height * 0.93f,0f));
		transform.position = new Vector3(xpos.x, transform.position.y, transform.position.z);
		positShow = transform.position;

		positHide = positShow + new Vector3(0f, 0.3f, 0f);
		setVisible(true);

	}

	// Update is called once per frame
	void Update () {
	
	}

	public void setVisible(bool flag)
	{
		if(flag)
		{
			// Each call snaps to the opposite end first, so the slide always plays in full.
			transform.position = positHide;
			iTween.MoveTo(this.gameObject, iTween.Hash("position", positShow, "easeType", "easeInExpo","time", 0.5f,"delay",0));
		}
		else
		{
			transform.position = positShow;
			iTween.MoveTo(this.gameObject, iTween.Hash("position", positHide, "easeType", "easeInExpo","time", 0.5f,"delay",0));
		}
	}
}
