/*
 * Holds a name with an integer channel array and a float percentage array.
 */
using UnityEngine; 

public class MorpherJsonInfo
{ 
	public string s_Name;
	public int[] i_Chan;
	public float[] f_ChanPercent;

	
	
} 
