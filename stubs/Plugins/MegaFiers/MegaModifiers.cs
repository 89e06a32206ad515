// Replacement for Mega-Fiers' MegaModifiers: the component that runs a mesh's modifiers. Nothing is
// deformed here; it only exists (and is enabled or not).
using UnityEngine;

public class MegaModifiers : MonoBehaviour
{
}
