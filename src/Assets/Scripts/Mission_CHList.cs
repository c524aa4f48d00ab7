/*
 * Deals hero cards when the scene starts: one random hero from IDs 0 to 6 goes on a random slot,
 * and the other slots get neighbouring IDs. autoSelectCardHero picks a card at random.
 */
using UnityEngine;

public class CHListController : MonoBehaviour {
	private const string className = "CHListController";
	
	public CHController[] chList;
	
	// Use this for initialization
	void Start () {
		setHero();
	}
	
	public void setHero(){
		int heroId = Random.Range(0 , 7);
		int solutionId = Random.Range(0, chList.Length);
		
		for(int i=0; i<chList.Length; i++){
			if(i == solutionId){	//index is solution
				chList[i].setHero(new CardCharacter(heroId));
			}else{
				// Wraps within 7 IDs, so hero 5 at slot 3 becomes (5+1+3)%7 = 2.
				int nextID = heroId + 1 + i;
				nextID %= 7;
				chList[i].setHero(new CardCharacter(nextID));
			}		
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void autoSelectCardHero(){
		// Any card may be chosen, not only the solution slot.
		int id = Random.Range(0, chList.Length);
		chList[id].checkHit();
	}
}
