/*
 * Common base that lets callers refresh any background character controller through
 * refreshCharacter.
 */
using UnityEngine;

public abstract class BgChController : MonoBehaviour {

	private const string className="BgChController";
	
	public abstract void refreshCharacter();
	
}
