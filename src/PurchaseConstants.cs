using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// iOS,Android共通のやつ
/// </summary>
public class PurchaseConstants
{
	// ここでipaアプリのIAP IDを記入する
	public const string IAP_ID_ADSHIDE_IOS = "com.belmelix.stellightmusicgame.adshide";	// 広告非表示に対応するIAPのID (広告非表示)
	/// <summary>
	/// The iOS and Android ids are currently the same string, but they are kept separate so each
	/// store can differ.
	/// </summary>
	public const string IAP_ID_ADSHIDE_ANDROID = "com.belmelix.stellightmusicgame.adshide";	// 広告非表示に対応するIAPのID (広告非表示)
}
