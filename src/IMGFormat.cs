/// <summary>
/// Two image formats, Tga and Jpg, numbered zero and one by default.
/// </summary>
public enum IMGFormat
{
	Tga,
	Jpg,
}
