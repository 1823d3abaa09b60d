/// <summary>
/// Lists the shop tabs. MAX_SHOP_COUNT equals the tab count, four, and ORB_SHOP is the default tab.
/// </summary>
public class STShopSceneConstants
{
	public enum ShopTab
	{
		ORB_SHOP,
		RUNE_SHOP,
		BOOST_SHOP,
		CHARACTER_EXP_SHOP,

		MAX_SHOP_COUNT,
	}

	public static readonly ShopTab DEFAULT_TAB = ShopTab.ORB_SHOP;
}
