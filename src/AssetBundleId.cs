/// <summary>
/// Ids of the asset bundles that CLAssetBundleManager loads. An id converts to the int that the
/// bundle dictionary and STAssetBundleImageModel take, and back with a cast. EVENT_BUTTON is 6,
/// the id STResultGotItemsPhaseView writes out for the same images; the code gives no number for
/// the others, so they are numbered around it.
/// </summary>
public struct AssetBundleId
{
	public static readonly AssetBundleId UI = new AssetBundleId(0);
	public static readonly AssetBundleId COVER_IMAGE = new AssetBundleId(1);
	public static readonly AssetBundleId ICON = new AssetBundleId(2);
	public static readonly AssetBundleId HONORARY_TITLE = new AssetBundleId(3);
	public static readonly AssetBundleId ITEM = new AssetBundleId(4);
	public static readonly AssetBundleId CHARACTER_SKIN = new AssetBundleId(5);
	public static readonly AssetBundleId EVENT_BUTTON = new AssetBundleId(6);

	private readonly int _id;

	public AssetBundleId(int id)
	{
		_id = id;
	}

	public static implicit operator int(AssetBundleId id)
	{
		return id._id;
	}

	public static explicit operator AssetBundleId(int id)
	{
		return new AssetBundleId(id);
	}

	public override string ToString()
	{
		return _id.ToString();
	}
}
