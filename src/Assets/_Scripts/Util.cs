using UnityEngine;
using System.Collections;

public class Util
{
	private const string className = "Util";

	//--------------------------------------
	// the game's log
	public static void print(string className, string msg)
	{
		Debug.Log("["+className+"] "+msg);
	}

	//--------------------------------------
	// the rows of a text table under Resources: one string a non-empty line
	public static string[] getInfoText(string path)
	{
		TextAsset textAsset = (TextAsset)Resources.Load(path);

		ArrayList list = new ArrayList();
		foreach( string line in textAsset.text.Split('\n') )
		{
			if( line.Trim().Length > 0 )
			{
				list.Add(line.TrimEnd('\r'));
			}
		}

		return (string[])list.ToArray(typeof(string));
	}

	//--------------------------------------
	// one capital letter a string
	public static string[] getWordToAlphabetList(string upperWord)
	{
		string[] list = new string[upperWord.Length];
		for( int i = 0; i < upperWord.Length; i++ )
		{
			list[i] = upperWord.Substring(i, 1);
		}

		return list;
	}

	//--------------------------------------
	// the damage of an attack: the attack weakened by the defence, at most the defender's full hp
	public static float getDamage(int level, float attack, float dp, float hp)
	{
		if( attack <= 0 )
		{
			return 0;
		}

		float damage = attack * attack / (attack + dp);

		return damage > hp ? hp : damage;
	}
}
