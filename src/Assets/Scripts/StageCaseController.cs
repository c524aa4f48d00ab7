/*
 * A case covering stage group 2 or 3 that the player can buy with coins. caseID picks which group,
 * cost and bought flag apply. Any other caseID shows no cost and does nothing when pressed. Once a
 * group is marked as bought, the case turns itself off, both at Start and right after a successful
 * purchase. A failed purchase plays the invalid sound and opens the shop popup.
 */
using UnityEngine;

public class StageCaseController : MonoBehaviour {

	/// <summary>
	/// Compared with GameDataManager.STAGE_CASE_2 and STAGE_CASE_3, and set per case object in the
	/// scene.
	/// </summary>
	public int caseID = 2;
	public tk2dTextMesh costTxt;
	public GameObject particleBuy;
	
	// Use this for initialization
	void Start () {
		if(caseID == GameDataManager.STAGE_CASE_2){
			costTxt.text = GameDataManager.STAGE2_COST.ToString();
			costTxt.Commit();
			
			checkStage2Case();
		}else if(caseID == GameDataManager.STAGE_CASE_3){
			costTxt.text = GameDataManager.STAGE3_COST.ToString();
			costTxt.Commit();
			checkStage3Case();
		}
	}
	
	public void checkStage2Case(){
		if(GameDataManager.getBuyStage2List()){
			gameObject.SetActiveRecursively(false);
		}
	}
	
	public void checkStage3Case(){
		if(GameDataManager.getBuyStage3List()){
			gameObject.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// The buy methods return false only when there are not enough coins. Only then is the
	/// popupGobuy object switched to its SHOP state.
	/// </summary>
	public void pressButtonBuy(){
		if(caseID == GameDataManager.STAGE_CASE_2){
			if(!buyStages2()){
				GameObject.Find("popupGobuy").GetComponent<PopupGobuyController>().setState(PopupGobuyController.SHOP);
			}
		}else if(caseID == GameDataManager.STAGE_CASE_3){
			if(!buyStages3()){
				GameObject.Find("popupGobuy").GetComponent<PopupGobuyController>().setState(PopupGobuyController.SHOP);
			}
		}
	}
	
	public bool buyStages2(){
		bool _ret = false;
		
		int _score = GameDataManager.getCoinScore();
		if(_score >= GameDataManager.STAGE2_COST){
			// The particle copy is destroyed after 1.2 seconds, so it never outlives this call's
			// effect.
			Destroy(Instantiate(particleBuy, transform.position, particleBuy.transform.rotation), 1.2f);
			
			GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(GameSoundManager.gameItemBuySe);
			
			_ret = true;
			
			// The coin balance drops by the cost. Example: with 500 coins and a cost of 300, 200
			// coins remain. The cost check above means the balance never goes below zero here.
			GameDataManager.setCoinScore(_score - GameDataManager.STAGE2_COST);
			GameDataManager.setBuyStage2List(true);
			
			GameObject.Find("scoreboard").GetComponent<CoinController>().refreshCoinValue();
			
			// Runs after the bought flag is saved, so the case object turns itself off at once.
			checkStage2Case();
		}else{
			GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(GameSoundManager.invalid);
			
			_ret = false;
		}
		
		
		return _ret;
	}
	
	public bool buyStages3(){
		bool _ret = false;
		int _score = GameDataManager.getCoinScore();
		if(_score >= GameDataManager.STAGE3_COST){
			Destroy(Instantiate(particleBuy, transform.position, particleBuy.transform.rotation), 1.2f);
			
			GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(GameSoundManager.gameItemBuySe);
			
			_ret = true;
			
			GameDataManager.setCoinScore(_score - GameDataManager.STAGE3_COST);
			GameDataManager.setBuyStage3List(true);
			
			GameObject.Find("scoreboard").GetComponent<CoinController>().refreshCoinValue();
			
			checkStage3Case();
		}else{
			GameObject.Find("sound").GetComponent<GameSoundManager>().playEffect(GameSoundManager.invalid);
			
			_ret = false;
		}
		
		return _ret;
	}
}
