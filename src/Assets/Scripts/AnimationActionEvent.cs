/*
 * Forwards an animation event to targetObj as an animateComplete message, and does nothing when no
 * target is set.
 */
using UnityEngine;

public class AnimationActionEvent : MonoBehaviour {
	private const string className = "AnimationActionEvent";
	public GameObject targetObj;
	// Use this for initialization
	void Start () {
	
	}
	
	public void eventAnimateComplete () {
		
		Util.print(className,"call eventAnimateComplete()");
		if(targetObj != null){
			targetObj.SendMessage("animateComplete");
		}
	}
}
