/*
 * Shared state machine for the particle effect scripts that derive from it. StartParticle sets a
 * 0.8 second duration, finds the ParticleManager on the object named Game and enters STATE_INIT.
 * setState turns INIT straight into ON, ON starts a coroutine that waits particleTime and then
 * sets END, and END hands the particle ID and transform to deleteParticle. A subclass that
 * overrides setState takes over this cycle, because StartParticle and enableParticle call setState
 * virtually.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
// Common particle script
// Refer from ParticleController
public class ParticleCommon : ParticleController
{
    /// <summary>
    /// Alias with the value 3, so a check against STATE_ATTACK matches STATE_COMPLETE.
    /// </summary>
    public const int STATE_ATTACK = STATE_COMPLETE;

    // Type
    public virtual int Type {
		get {
			return this.type;
		}
		set {
            this.type = value;
        }
	}	
	
	// Initialize
    public void StartParticle()
    {
		// Initialize
		this.particleTime = 0.8f;
        // GameObject.Find returns null when no object named Game exists, and the chained
        // GetComponent call then throws, so that object must be in the scene before this runs.
        this.particleManager = GameObject.Find("Game").GetComponent<ParticleManager>();
        this.setState(STATE_INIT);
    }
	
	// Particle effect
	#region Particle Effect
	// Set initial values
    public override void setInfo(GameObject targetObjectValue, int type)
    {
        this.targetObject = targetObjectValue;
        if (this.targetObject.GetComponent<CharNpcController>() != null)
        {
            transform.position = new Vector3(this.targetObject.transform.position.x, this.targetObject.transform.position.y, -1.9f);
        }
        else
        {
            transform.position = new Vector3(this.targetObject.transform.position.x, this.targetObject.transform.position.y, -1.9f);
        }
        // Set through the property rather than the field so that a subclass override of Type can
        // apply its size change.
        this.Type = type;
    }
	
	// Activate the effect
    public override void enableParticle()
    {
        gameObject.SetActiveRecursively(true);
        // Re-entering INIT after reactivation runs the cycle again from ON, so a reused instance
        // replays.
        setState(STATE_INIT);
    }

	// Inactivate the effect
    public override void disableParticle()
    {
        gameObject.SetActiveRecursively(false);
    }
	#endregion
	
	// Change the state
    private void LateUpdate()
    {
        switch (state)
        {
            case STATE_INIT:
                break;
            case STATE_START:
                break;
            case STATE_ON:
            {
                break;
            }
            case STATE_COMPLETE:
            {
                break;
            }
            case STATE_END:
                break;
        }
    }
	// Functions to access variables
	#region Access variables
    // Get state
    public override int getState()
    {
        return state;
    }
	
	// Set state
    public override void setState(int indexState)
    {
        // Stored before the switch, so the nested call made for INIT overwrites it with ON before
        // this call returns.
        state = indexState;
        switch (state)
        {
            case STATE_INIT:
            {
                setState(STATE_ON);
                break;
            }
            case STATE_START:
            {
                break;
            }
            case STATE_ON:
            {
                // The coroutine gets the ON value captured here and, after the wait, moves to END
                // on that value alone, without reading the current state.
                StartCoroutine(completeParticle(indexState, this.particleTime));
                break;
            }
            case STATE_COMPLETE:
            {
                break;
            }
            case STATE_END:
            {
                particleManager.deleteParticle(particleID, transform);
                break;
            }
        }
    }
	#endregion
	
	// Complete animation
    private IEnumerator completeParticle(int indexState, float aniTime)
    {
        // WaitForSeconds uses scaled time, so particleTime stretches or pauses with
        // Time.timeScale.
        yield return new WaitForSeconds(aniTime);
        switch (indexState)
        {
            case STATE_ON:
            {
                setState(STATE_END);
                break;
            }
        }
    }
}
