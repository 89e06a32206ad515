/*
 * Holds one string and two integer ids, plus a shared static string.
 */
using UnityEngine;

public class RandomBuyKey {

	public static string SECRECT_BUY_KEY = "<BUY_KEY_PLACEHOLDER>";

	public string k;
	public int id;
	public int oId;
}
