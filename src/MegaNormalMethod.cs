/// <summary>
/// Chooses between Unity and Mega as the normal method, with Unity as zero.
/// </summary>
public enum MegaNormalMethod
	{
		Unity,
		Mega
	}
