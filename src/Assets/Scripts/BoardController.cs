/*
 * Slides a board between its scene position and a spot 2 units above it with iTween. Awake records
 * the scene position as the shown spot and starts the board hidden. setState picks the slide
 * direction, and each tween passes the state it was started for back to moveComplete as a string.
 */
using System;
using UnityEngine;

public class BoardController : MonoBehaviour{
	
	private const string className = "BoardController";
	
	private Transform trans;
	public const int STATE_SHOW = 0;
	public const int STATE_HIDE = 1;
	private int state;
	
	private Vector3 showPosit;
	private Vector3 hidePosit;
	
	void Awake () {
		
		trans = transform;
		showPosit = trans.position;
		hidePosit = showPosit + new Vector3(0.0f,2.0f,0.0f);
		trans.position = hidePosit;

	}
	
	public void setState(int indexState)
	{
		state = indexState;
		switch(state){
			case STATE_SHOW:
				stateStart();
				break;
			case STATE_HIDE:
				stateEnd();
				break;
		}
	}
	
	public void stateStart()
	{
		// Snapping to the far end first makes every show slide cover the full 2 units, even if an
		// earlier tween stopped midway.
		trans.position = hidePosit;
		
		iTween.MoveTo(gameObject,iTween.Hash("position", showPosit, "easeType", "easeOutExpo", "time",1.0f,"delay", 0.1f, "oncompletetarget", gameObject, "onComplete","moveComplete", "onCompleteParams",""+state));
	}
	
	public void stateEnd()
	{
		trans.position = showPosit;
		
		iTween.MoveTo(gameObject,iTween.Hash("position", hidePosit, "easeType", "easeOutExpo", "time",1.0f,"delay", 0, "oncompletetarget", gameObject, "onComplete","moveComplete", "onCompleteParams",""+state));
	}
	
	public void moveComplete(String index)
	{
		Util.print(className,"moveComplete()"+index);
		
		int i = int.Parse(index);
		switch (i) {
		case STATE_SHOW:
			break;
		case STATE_HIDE:
			break;
		}
	}
}
