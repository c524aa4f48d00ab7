/*
 * Character card that stores an ID and its icon name from CHARACTER_ICON_NAME. Neither constructor
 * sets the inherited CardID or CardName.
 */
using UnityEngine;

public class CardCharacter : Card {
	private int characterID;

	private string characterName;
	
	public CardCharacter(){}
	
	public CardCharacter(int charID){
		characterID = charID;
		characterName = GameDataManager.CHARACTER_ICON_NAME[characterID];
	}
	
	public int CharacterID{
		get{return characterID;}
		set{characterID = value;}
	}
	
	public string CharacterName{
		get{return characterName;}
		set{characterName = value;}
	}
}
