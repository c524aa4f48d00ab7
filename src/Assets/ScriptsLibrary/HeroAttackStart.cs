/*
 * Animates a charging star sprite. In STATE_START the sprite grows slowly, spins at 720 degrees
 * per second and changes colour after each full second of charge, with the charge capped at 3 s.
 * STATE_ATTACK lasts a single frame before turning into STATE_STOP. STATE_STOP deactivates the
 * object and restores the star's original scale, so the next start grows from the same base.
 */
using UnityEngine;

/**
* HeroAttackStart
* @version 1.0
*/

public class HeroAttackStart : MonoBehaviour
{
	private const string className = "HeroAttackStart";

	
	private const int STEP_1 = 0;
	private const int STEP_2 = 1;
	private const int STEP_3 = 2;
	
	public const int STATE_START = 0;
	public const int STATE_ATTACK = 1;
	public const int STATE_STOP = 2;
	
	private const float attackTimeMax = 3.0f;
	
	private int state = STATE_STOP;
	
	private int step;

	private tk2dSprite starSprite;
	
	private Vector3 scaleSpeed = new Vector3(0.02f, 0.02f, 0.02f);
	private Vector3 scaleAttackSpeed = new Vector3(0.8f, 0.8f, 0.8f);
	private Vector3 rotateSpeed = new Vector3(0f, 0f, 720);
	
	private float attackTime;
	
	Vector3 baseScale;

	private Color color1 = new Color32(255, 255, 255, 255);
	private Color color2 = new Color32(255, 221, 32, 255);
	private Color color3 = new Color32(255, 43, 1, 255);
	
	// Use this for initialization
	void Start ()
	{
		// Start finds the child sprite by name and records its scale before anything else runs.
		// setState relies on both.
		starSprite = transform.FindChild("attack_star").gameObject.GetComponent<tk2dSprite>();
		baseScale = starSprite.scale;
		setState(STATE_STOP);
	}

	public void enableParticle ()
	{
		setState(STATE_START);
	}
	
	public void disableParticle ()
	{
		// Switches to STATE_ATTACK rather than STATE_STOP. The object is hidden on the next
		// LateUpdate.
		setState(STATE_ATTACK);
	}	
	
	void LateUpdate ()
	{
		switch (state) {
		case STATE_START:
			// Once the charge reaches the cap, growth and colour changes stop, but the rotation
			// below continues.
			if (attackTime >= attackTimeMax) {
				
			} else {
				attackTime += Time.deltaTime;
				if (attackTime >= attackTimeMax) {
					attackTime = attackTimeMax;
				}
				// Example: at attackTime 1.2 with step 0, 1.2 > 1 moves to step 1; at 2.1 it moves
				// to step 2. Step 2 would need more than 3 s, which the cap prevents, so the last
				// colour is color3.
				if (attackTime > step + 1) {
					setStep(step + 1);
				}
				starSprite.scale += scaleSpeed * Time.deltaTime;
			}
			starSprite.transform.Rotate(rotateSpeed * Time.deltaTime);
			break;
		case STATE_ATTACK:
			setState(STATE_STOP);
			break;
		}			
	}

	public void setState (int indexState)
	{
		state = indexState;
		switch (state) {
		case STATE_START:
			gameObject.SetActiveRecursively(true);
			attackTime = 0f;
			starSprite.scale = baseScale;
			setStep(STEP_1);
			break;
		case STATE_ATTACK:
			break;
		case STATE_STOP:
			gameObject.SetActiveRecursively(false);
			attackTime = 0f;
			starSprite.scale = baseScale;
			break;
		}		
	}
	
	public void setStep (int indexStep)
	{
		step = indexStep;
		switch (step) {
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
