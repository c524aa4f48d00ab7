/*
 * Forwards animation events from an NPC's animation object to the CharNpcController on its parent
 * object. This covers firing, stepping left and right, and pausing or restarting movement. Each
 * relay is skipped while the controller found in Start is null. The stumble event plays the death
 * sound through a GameSoundManager that is found lazily.
 */
using UnityEngine;

public class AnimationNpcAction : MonoBehaviour {

	private const string className = "AnimationNpcAction";
	private const int SOUND_DEAD = 58;
	private CharNpcController charNpcController;
	private GameSoundManager soundManager;

	// Use this for initialization
	void Start () {
		// If the parent has no CharNpcController, only the log reports it, and every relay below
		// becomes a no-op.
		charNpcController = gameObject.transform.parent.gameObject.GetComponent<CharNpcController>();
		if(charNpcController != null)
		{
			Util.print(className,"success");
		}
		else
		{
			Util.print(className,"fail");
		}
	}


	private void getSoundManager()
	{
		
		// Searches by name only until a manager is cached, so later calls do no lookup.
		if(soundManager == null)
		{
			GameObject obj = GameObject.Find("sound");
			if(obj != null)
			{
				soundManager = obj.GetComponent<GameSoundManager>();
			}
		}
	}
	
	public void eventAttack()
	{
		if(charNpcController != null)
			charNpcController.fireBullet();
		
	}
	
	public void eventAttack2()
	{
		if(charNpcController != null)
			charNpcController.fireBullet2();
	}
	
	public void eventMovePause()
	{
		if(charNpcController != null)
			charNpcController.eventMovePause();
	}
	
	public void eventMoveRestart()
	{
		if(charNpcController != null)
			charNpcController.eventMoveRestart();
	}
	
	public void eventMoveLeft()
	{
		if(charNpcController != null)
		{
			charNpcController.moveStepLeft();
		}
	}
	
	public void eventMoveRight()
	{
		if(charNpcController != null)
		{
			charNpcController.moveStepRight();
		}
	}
	
	public void eventStumble()
	{
		getSoundManager();
		soundManager.playEffect(SOUND_DEAD);
	}
}
