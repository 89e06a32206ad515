/// <summary>
/// Interpolation choice of None, Linear or Bez, with None as the zero default.
/// </summary>
public enum MegaInterpMethod { None, Linear, Bez }
