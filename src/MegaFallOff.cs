/// <summary>
/// Three falloff kinds, Gauss, Linear and Point, with Gauss as the zero default.
/// </summary>
public enum MegaFallOff
	{
		Gauss, Linear, Point,
	}
