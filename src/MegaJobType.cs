/// <summary>
/// Five job kinds: Modifier, then face and vertex normal and tangent calculations.
/// </summary>
public enum MegaJobType
	{
		Modifier,
		FaceNormalCalc,
		VertexNormalCalc,
		FaceTangentCalc,
		VertexTangentCalc,
	}
