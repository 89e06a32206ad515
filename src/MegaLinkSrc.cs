/// <summary>
/// Ten source quantities, covering positions, rotations, scale and angle variants, numbered zero to
/// nine.
/// </summary>
public enum MegaLinkSrc
		{
			Position, LocalPosition, Rotation, LocalRotation, Scale, DotRotation, Angle, RotationXY, RotationXZ, RotationYZ
		}
