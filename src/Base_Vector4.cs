/*
 * Plain class holding four mutable float components, x through w.
 */
using UnityEngine;

public class Base_Vector4 {
	
	public float x;
	public float y;
	public float z;
	public float w;
}
