/*
 * Plain class holding two mutable float components, x and y.
 */
using UnityEngine;

public class Base_Vector2 {

	public float x;
	public float y;

}
