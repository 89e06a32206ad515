		
	/// <summary>
	/// Four paint operations, Add, Subtract, Set and Multiply, numbered zero to three.
	/// </summary>
	public enum MegaPaintMode		
	{
		Add, Subtract, Set, Multiply
	}
