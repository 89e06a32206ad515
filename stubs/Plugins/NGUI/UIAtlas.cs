// Replacement for NGUI's UIAtlas: a plain sprite atlas asset (only its name is read).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
