/// <summary>
/// Bit flags, one bit each from Verts to Selection; All sets fifteen low bits.
/// </summary>
public enum MegaModChannel
	{
		None		    = 0,
		Verts		    = 1<<0,
		UV			    = 1<<1,
		UV1			    = 1<<2,
		UV2			    = 1<<3,
		Normals		    = 1<<4,
		Tris		    = 1<<5,
		Col			    = 1<<6,
		Selection	    = 1<<7,
		All			    = 0x7fff
	}
