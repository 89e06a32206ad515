using UnityEngine;
using System;
	
/// <summary>
/// Enum used to select the type of rubber body type, custom, soft rubber, hard rubber, jelly and soft latex
/// </summary>
public enum MegaRubberType { Custom, SoftRubber, HardRubber, Jelly, SoftLatex }
