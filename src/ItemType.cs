/// <summary>
/// Consumption items by their item id (see STItemMaster): the value is the id used in the item
/// counts and in the server's data.
/// </summary>
public enum ItemType
{
	ORB = 0,
	RUNE = 1,
	BOOST = 2,
	PLAYER_EXP = 3,
	CHARACTER_EXP_ITEM = 4,
}
