/// <summary>
/// Prop ids from the server and the level files. They are int constants so that
/// AssetLoadManager.InstantiateProps can switch on an int: 120 wing ... 126 coin, 131 red
/// hamburger, 134-144 the hamburgers 0-10, then the AuthKit props, 200-202 the treasures.
/// </summary>
public static class enum_Prop_ID
{
	/// <summary>
	/// Being const, each value is copied into the code that uses it when that code is compiled, so
	/// changing one means rebuilding every user; a switch on these also refuses two case labels
	/// with the same value.
	/// </summary>
	public const int prop_Wing = 120;
	public const int prop_TurtleShell = 121;
	public const int prop_Portal = 122;
	public const int prop_Ice = 123;
	public const int prop_Banana = 124;
	public const int prop_Sprite = 125;
	public const int prop_Coin = 126;
	public const int prop_DiamondCover = 127;
	public const int prop_Electric_01 = 128;
	public const int prop_SnatchHamb = 129;
	public const int prop_Hamburg = 130;
	public const int prop_HamburgRed = 131;
	public const int prop_HamburgTeamRed = 132;
	public const int prop_HamburTeamBlue = 133;
	/// <summary>
	/// The eleven numbered hamburgers run in order, prop_Hamburg_N being 134 + N, so
	/// prop_Hamburg_10 is 144.
	/// </summary>
	public const int prop_Hamburg_0 = 134;
	public const int prop_Hamburg_1 = 135;
	public const int prop_Hamburg_2 = 136;
	public const int prop_Hamburg_3 = 137;
	public const int prop_Hamburg_4 = 138;
	public const int prop_Hamburg_5 = 139;
	public const int prop_Hamburg_6 = 140;
	public const int prop_Hamburg_7 = 141;
	public const int prop_Hamburg_8 = 142;
	public const int prop_Hamburg_9 = 143;
	public const int prop_Hamburg_10 = 144;

	// Authkit
	public const int bomb_AuthKit_Electric_Grid = 145;
	/// <summary>
	/// Electric_Grid, just above, opens the AuthKit range at 145, one past prop_Hamburg_10; the
	/// eleven AuthKit ids run to 155 without gaps.
	/// </summary>
	public const int bomb_AuthKit_ConfusingBomb = 146;
	public const int bomb_AuthKit_TimeBomb = 147;
	public const int bomb_AuthKit_Effect_02 = 148;
	public const int bomb_AuthKit_Sprite_Smoke = 149;
	public const int bomb_AuthKit_Sprite_Dizzy = 150;
	public const int bomb_AuthKit_Sprite_SpeedUp = 151;
	public const int bomb_AuthKit_Sprite_Frozen = 152;
	public const int bomb_AuthKit_Sprite_Bubble = 153;
	public const int bomb_AuthKit_Sprite_Shield = 154;
	public const int bomb_AuthKit_Ghost = 155;

	/// <summary>
	/// Treasures start at 200, leaving 156 to 199 unused here; the three run 200, 201, 202.
	/// </summary>
	public const int treasure_Normal = 200;
	public const int treasure_Good = 201;
	public const int treasure_Legend = 202;
}
