/*
 * Forwards animation events from a hero's animation object to the CharHeroController on its parent
 * object. Keyframe events on the clips can then fire bullets, pause or finish an attack, and step
 * the hero left or right. Start must find that controller first, because every relay does nothing
 * while it is null. The stumble event plays the death sound instead, through a GameSoundManager
 * that is looked up lazily.
 */
using UnityEngine;

public class AnimationAction : MonoBehaviour {

	private const string className = "AnimationAction";

	private const int SOUND_DEAD = 58;

	private CharHeroController charHeroController;

	private GameSoundManager soundManager;

	// Use this for initialization
	void Start () {
		// The controller must be on the direct parent. If it is not, the field stays null and only
		// the log shows the failure.
		charHeroController = gameObject.transform.parent.gameObject.GetComponent<CharHeroController>();
		if(charHeroController != null)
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
		
		// Searches for the "sound" object until a GameSoundManager is cached. A failed search is
		// simply tried again on the next call.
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
		if(charHeroController != null)
			charHeroController.fireBullet();
				
	}

	public void eventAttack2()
	{
		if(charHeroController != null)
			charHeroController.fireBullet2();
	}

	public void eventHeroAttackAniPause()
	{
		if(charHeroController != null)
			charHeroController.attackAniPause();
	}
	
	public void eventHeroAttackAniComplete()
	{
		if(charHeroController != null)
			charHeroController.attackAniComplete();
	}
	
	public void eventMoveLeft()
	{
		if(charHeroController != null)
		{
			charHeroController.moveStepLeft();
		}
	}

	public void eventMoveRight()
	{
		if(charHeroController != null)
		{
			charHeroController.moveStepRight();
		}
	}

	public void eventStumble()
	{
		getSoundManager();
		soundManager.playEffect(SOUND_DEAD);
	}

}
