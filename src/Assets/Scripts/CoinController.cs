/*
 * Shows the saved coin total from GameDataManager, once at Start and again whenever
 * refreshCoinValue is called.
 */
using UnityEngine;

// the stage scene's coin board
public class CoinController : MonoBehaviour
{
	private const string className = "CoinController";

	public tk2dTextMesh coinTxt;

	void Start ()
	{
		refreshCoinValue();
	}

	public void refreshCoinValue()
	{
		coinTxt.text = GameDataManager.getCoinScore().ToString();
		coinTxt.Commit();
	}
}
