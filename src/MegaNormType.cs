		
/// <summary>
/// Three normal sources, Normals, Vertices or Average, numbered zero to two.
/// </summary>
public enum MegaNormType				
	{
		Normals,
		Vertices,
		Average,
	}
