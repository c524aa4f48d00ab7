/*
 * Holds one word entry with its chapter, stage, number, category and text, set by the constructor
 * or the read-write properties.
 */
using UnityEngine;

public class WordInfo {
	
	private const string className = "WordInfo";
	
	private int chapter;
	private int stage;
	private int wordNum;
	private string word;
	private int category;
	
	public	WordInfo(){
	
	}
	
	/// <summary>
	/// The argument order puts the category before the word text.
	/// </summary>
	public	WordInfo(int chapterV, int stageV, int wordNumV, int categoryV, string wordV){
		chapter = chapterV;
		stage = stageV;
		wordNum = wordNumV;
		category = categoryV;
		word = wordV;
	}
	
	public	int Chapter{
		get{return chapter;}
		set{chapter = value;}
	}
	
	public	int Stage{
		get{return stage;}
		set{stage = value;}
	}
	
	public	int WordNUM{
		get{return wordNum;}
		set{wordNum = value;}
	}
	
	public	string Word{
		get{return word;}
		set{word = value;}
	}
	
	public	int Category{
		get{return category;}
		set{category = value;}
	}
}
