/// <summary>
/// Four equipment property kinds, numbered one to four, so zero names no member.
/// </summary>
public enum EquipPropertyID
{
	PROPERTY_速度最大值 = 1 , 
	PROPERTY_平衡度 = 2 , 
	PROPERTY_质量 = 3 ,
	PROPERTY_加速度 = 4 ,
}
