// Replacement for NGUI's UIFont: a plain font asset (only its name is read).
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
