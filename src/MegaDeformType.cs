/// <summary>
/// Three deform modes, Old, RayCast and NearPoint, numbered zero to two.
/// </summary>
public enum MegaDeformType { Old, RayCast, NearPoint }
