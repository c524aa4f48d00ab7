/*
 * Drives a spinning star charge-up indicator on a child sprite named attack_start. enableParticle
 * activates the object and enters STATE_START, where the star grows slowly for up to 3 s and
 * shifts from the second color to the third. disableParticle switches to STATE_ATTACK, where the
 * star shrinks and spins twice as fast until its x scale is 0.01 or less. STATE_STOP then
 * deactivates the whole object and restores the base scale.
 */
using UnityEngine;

public class ZombieAttackStart : MonoBehaviour {

	private const string className = "ZombieAttackStart";

	// 상태 
	public const int STATE_START = 0;
	public const int STATE_ATTACK = 1;
	public const int STATE_STOP = 2;
	
	private const int STEP_1 = 0;
	private const int STEP_2 = 1;
	private const int STEP_3 = 2;
	
	private const float attackTimeMax = 3;
	
	private int step;
	private int state = STATE_STOP;
	
	private tk2dSprite starSprite;
	
	private float attackTime;
	
	private Vector3 baseScale;
	private Vector3 scaleSpeed = new Vector3(0.1f, 0.1f, 0.1f);
	private Vector3 scaleAttackSpeed = new Vector3(0.8f, 0.8f, 0.8f);
	private Vector3 rotateSpeed = new Vector3(0,0,360);

	/// <summary>
	/// Colors are written as 0–255 channel values divided by 255.
	/// </summary>
	private Color color1 = new Color(255f / 255f, 255f / 255f, 255f / 255f);
	private Color color2 = new Color(255f / 255f, 221f / 255f, 32f / 255f);
	private Color color3 = new Color(255f / 255f, 43f / 255f, 1f / 255f);
	
	void Start()
	{
		starSprite = transform.FindChild("attack_start").gameObject.GetComponent<tk2dSprite>();
		
		baseScale = starSprite.scale;
		
		setState(STATE_STOP);
	}

	public void enableParticle()
	{
		setState(STATE_START);
	}
	
	public void disableParticle()
	{
		setState(STATE_ATTACK);
	}
	
	void LateUpdate () {
		
		switch(state)
		{
		case STATE_START:
			if(attackTime < attackTimeMax)
			{
				attackTime += Time.deltaTime;
			
				if(attackTime >= attackTimeMax)
				{
					attackTime = attackTimeMax;
				}
				
				// Starting at STEP_2 (1), the step advances to STEP_3 once attackTime passes 2 s.
				// The next threshold, 3 s, is never exceeded because attackTime is clamped to 3.
				if(attackTime > step+1)
				{
					setStep(step+1);
				}
			
				// Growth stops once attackTime hits 3, adding at most 0.3 to each axis, but
				// rotation at 360° per second continues.
				starSprite.scale += scaleSpeed * Time.deltaTime;
			}
			starSprite.transform.Rotate(rotateSpeed* Time.deltaTime);
			break;
		case STATE_ATTACK:
			if(starSprite.scale.x <= 0.01f)
			{
				setState(STATE_STOP);
			}
			else
			{
				// Example: from an x scale of 1.3 the star shrinks at 0.8 per second and reaches
				// 0.01 after about 1.6 s.
				starSprite.scale -= scaleAttackSpeed * Time.deltaTime;
				starSprite.transform.Rotate(rotateSpeed* Time.deltaTime* 2);
			}
			break;

		}
		
	}

	public void setState(int indexState)
	{
		state = indexState;
		
		switch(state)
		{
		case STATE_START:
			gameObject.SetActiveRecursively(true);
			attackTime = 0;

			starSprite.scale = baseScale;
			setStep(STEP_2);
			break;
		case STATE_ATTACK:
			break;
		case STATE_STOP:
			// Unity does not call LateUpdate on an inactive object, so nothing moves until
			// enableParticle reactivates it.
			gameObject.SetActiveRecursively(false);
			attackTime = 0;
			
			starSprite.scale = baseScale;
			break;
		}	
	}
	
	public void setStep(int indexStep)
	{
		step = indexStep;
		
		switch(step)
		{
		case STEP_1:
			starSprite.color = color1;	
			break;
		case STEP_2:
			starSprite.color = color2;	
			break;
		case STEP_3:
			starSprite.color = color3;	
			break;
		}	
	}
	

}
