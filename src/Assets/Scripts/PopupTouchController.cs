/*
 * Lets a tap or click on this object's tutorialback collider act as the tutorial popup's OK
 * button. Update casts a ray from UI_Camera, up to 100 units, for each touch that has just begun,
 * and on platforms other than Android and iOS also for left mouse presses. checkHit passes on only
 * hits whose collider has that tag and sits on this object.
 */
using UnityEngine;

public class PopupTouchController : MonoBehaviour {

	private const string className = "PopupTouchController";
	// Use this for initialization

	private RaycastHit hit;
	
	private Camera camera;
	void Start () {
		camera = GameObject.Find("UI_Camera").camera;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0){
			foreach (Touch touch in Input.touches){
				Ray touchRay = this.camera.ScreenPointToRay(touch.position);
					if( Physics.Raycast(touchRay, out this.hit, 100)) {
					if(touch.phase == TouchPhase.Began){					
						checkHit(this.hit);
					}
				}

			}
		}
		if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {	
			if( Input.GetMouseButtonDown(0)) {
				Ray touchRay = this.camera.ScreenPointToRay(Input.mousePosition);
				if( Physics.Raycast(touchRay, out this.hit, 100)) {
					checkHit(this.hit);
				}
			}
		}
	
	}
	
	private void checkHit(RaycastHit hit){
		if(hit.collider.tag.Equals("tutorialback")){
			if(hit.collider.gameObject.transform == gameObject.transform){
				
				Util.print(className,"checkHit::::");
				GameObject.Find("popupTutorial").GetComponent<PopupTutorialController>().pressButtonOk();
			}
		}
	}
}
