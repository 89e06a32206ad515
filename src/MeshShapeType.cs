/// <summary>
/// Four mesh shapes with explicit values: Fill 0, Tube 1, Box 2, Ribbon 3.
/// </summary>
public enum MeshShapeType { Fill= 0, Tube= 1, Box= 2, Ribbon= 3}
