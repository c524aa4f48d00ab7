using UnityEngine;

// the knock-back states of CharNpcController
public class NPCHURTSTATE
{
	/// <summary>
	/// The gate treats STOP as transient, returning straight to NONE.
	/// </summary>
	public const int HURTSTATE_NONE = 0;
	public const int HURTSTATE_BACK = 1;
	public const int HURTSTATE_STOP = 2;
}
