/*
 * Turns the whole page, with all its children, on or off.
 */
using UnityEngine;

// one page of a tutorial
public class TutorialStepContoller : MonoBehaviour
{
	private const string className = "TutorialStepContoller";

	public void enableStep()
	{
		gameObject.SetActiveRecursively(true);
	}

	public void diableStep()
	{
		gameObject.SetActiveRecursively(false);
	}
}
