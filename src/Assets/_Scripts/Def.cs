using UnityEngine;

public class Def
{
	// the highest hero level of each chapter (the chapter's boss is at 30, 60, 90)
	public static int[] HERO_LEVEL_MAX = { 30, 60, 90 };

	// Google billing: the app's public key (none is made), and each coin pack on the shop: product id, price, coins
	public const string KEY = "";
	public static string[] PRODUCT_ID_ANDROID = { "coin_10000", "coin_50000", "coin_150000" };
	public static string[] PURCHASE_COST = { "$0.99", "$2.99", "$4.99" };
	public static int[] PURCHASE_VALUE = { 10000, 50000, 150000 };
}
