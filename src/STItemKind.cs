/// <summary>
/// Kind of thing a reward or a mail gives; the item id that goes with it is looked up in the
/// master of that kind.
/// </summary>
public enum STItemKind
{
	ICONS,
	HONORARY_TITLES,
	CONSUMPTION_ITEMS,
	SKIN,
	EQUIPMENTS,
	SUPER,
	EVENT_POINT,
}
