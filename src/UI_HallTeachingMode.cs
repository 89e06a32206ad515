/*
 * Empty Unity component that declares no fields, methods or behavior of its own.
 */
using UnityEngine;


public class UI_HallTeachingMode : MonoBehaviour
{
}
