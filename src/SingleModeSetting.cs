/*
 * Holds inspector-set values with no behaviour of its own: prop limits, timings, a level string,
 * positions, prop IDs and probabilities.
 */
using UnityEngine;

public class SingleModeSetting : MonoBehaviour {
	public int i_MaxPropNum;
	public float f_PropExsitTime;
	public float f_RandomMissingTime;
	public string Level="1";
	public Vector3[] vec3_Postions;
	public int[] i_PropsID;
	public int[] i_Probabilitys;
}
