/// <summary>
/// Slot ids: prop is -1, cloth 0, named positions 1 to 12, and body, fish and emote at 100 to 102.
/// </summary>
public enum enumEquipmentID{

	prop				= -1,
	cloth				= 0,
	head				= 1,
	nose				= 2,
	mouse				= 3,
	eye				    = 4,
	chest				= 5,
	back				= 6,
	leftShoulder		= 7,
	rightShoulder		= 8,
	leftArm			    = 9,
	rightArm			= 10,
	leftWaist			= 11,
	rightWaist  		= 12,
	
	body				= 100,
	fish				= 101,
	emote				= 102
}
