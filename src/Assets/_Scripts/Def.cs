using UnityEngine;

public class Def
{
	// the highest hero level of each chapter (the chapter's boss is at 30, 60, 90)
	public static int[] HERO_LEVEL_MAX = { 30, 60, 90 };
}
