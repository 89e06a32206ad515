/// <summary>
/// Two language choices, CN as the zero default and EN as one.
/// </summary>
public enum Language
{
	CN,
	EN,
	
}
