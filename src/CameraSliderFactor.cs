/*
 * Component exposing one public float, defaulting to 1, for others to read.
 */
using UnityEngine;

public class CameraSliderFactor : MonoBehaviour {

	public float f_SliderSpeed = 1f;
}
