using UnityEngine;

/// <summary>
/// State handed to modifiers: the bounding box, an offset, the owning modifier set, and the source
/// object.
/// </summary>
public struct MegaModContext
{
	public MegaBox3		bbox;
	public Vector3		Offset;
	public MegaModifiers mod;
	public GameObject	go;		// The object this derived from
}
