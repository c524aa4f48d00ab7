/*
 * Alphabet card whose name comes from GameDataManager.ALPHABET_BIG_NAME by ID, so the ID must be a
 * valid index. The three-argument form also stores a character ID with its icon name from
 * CHARACTER_ICON_NAME and a count. The parameterless form leaves every field at its default.
 */
using UnityEngine;

public class CardAlphabet : Card {
	private int characterID;
	private string characterName;
	private int characterNum;

	public CardAlphabet(){}
	
	public CardAlphabet(int cardid){
		CardID = cardid;
		CardName = GameDataManager.ALPHABET_BIG_NAME[cardid];
	}
	
	public CardAlphabet(int cardid, int characterid, int characternum){
		CardID = cardid;
		CardName = GameDataManager.ALPHABET_BIG_NAME[cardid];
		
		characterID = characterid;
		characterName = GameDataManager.CHARACTER_ICON_NAME[characterID];
		
		characterNum = characternum;
	}
	
	public int CharacterID{
		get{return characterID;}
		set{characterID = value;}
	}
	
	public string CharacterName{
		get{return characterName;}
		set{characterName = value;}
	}
	
	public int CharacterNum{
		get{return characterNum;}
		set{characterNum = value;}
	}
}
