/*
 * Holds a card's numeric ID and name, plus a NONE constant of -1.
 */
using UnityEngine;

public class Card {
	public const int NONE = -1;
	
	private int cardID;
	private string cardName;
	
	public int CardID{
		get{return cardID;}
		set{cardID = value;}
	}
	
	public string CardName{
		get{return cardName;}
		set{cardName = value;}
	}
}
