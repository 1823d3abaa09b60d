/*
 * Static helpers shared across the game: value conversions, timing values derived from the
 * hi-speed setting and a song's bpm, analytics logging, layer and coordinate conversions through
 * Camera.main or a named camera, autorotation control, and device queries. SettingConstantsData
 * writes GameSceneConstants.gameSceneSecondsPerFrame, which GetArriveTimeWithArriveFrame then
 * reads, so it must run for the current song before arrival times are computed. UIScreenToWorldPos
 * scales a UI offset and hands it to ScreenToWorldPos, and the parameterless SetOrientation relies
 * on GetOrientation. The class keeps no state of its own; what it changes lives in Unity's Screen
 * settings or in GameSceneConstants.
 */
using System;
using UnityEngine;

/// <summary>
/// Utility class for static function.
/// </summary>
public class DataUtility {

    #region "Data Convert"
    //---------"DataConvert"------------//

    /// <summary>
    /// bool型の値をint型の値に変換する
    /// </summary>
    /// <param name="flag"></param>
    /// <returns></returns>
    public static int ConvertBoolToInt(bool flag) {
        return flag ? 1 : 0;
    }

    /// <summary>
    /// int型の値をbool型の値に変換する
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool ConvertIntToBool(int value) {
        // Any nonzero value, negatives such as -1 included, maps to true; only 0 gives false.
        return (value != 0);
    }

    /// <summary>
    /// 文字列型をint型へ変換
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static int ConvertStringToInt(string value) {
        // int.Parse follows the current culture and throws on null, empty or non-numeric text, or
        // on a value outside the int range.
        return int.Parse(value);
    }

    /// <summary>
    /// 文字列型をfloat型へ変換
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static float ConvertStringToFloat(string value) {
        // float.Parse follows the current culture's decimal separator and throws on null or
        // malformed text.
        return float.Parse(value);
    }

    /// <summary>
    /// 3桁区切りの文字列に変換 (1234567 -> "1,234,567")
    /// </summary>
    public static string ThreeDigitSeparator(long value) {
        // The "#,0" format groups thousands under the invariant culture, so the separator is a
        // comma whatever the device locale; negatives keep their sign, e.g. -1234 gives "-1,234".
        return value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
    }

    #endregion

    #region "Calculation Data"
    //---------"CalculationData"------------//


    /// <summary>
    /// 到達時間計算
    /// </summary>
    /// <param name="arrivedFrame">音符が衝突する時間(何フレーム目か)</param>
    /// <returns></returns>
    public static float GetArriveTimeWithArriveFrame(int arrivedFrame) {
        // A frame is 1/24 of a beat once SettingConstantsData has run: at 120 bpm each frame lasts
        // 60 / (120 * 24) ≈ 0.0208 s, so frame 48 arrives at 1.0 s.
        float result = arrivedFrame * GameSceneConstants.gameSceneSecondsPerFrame;
        return result;
    }

    /// <summary>
    /// ハイスピードにしたがって、数値を再計算する
    /// </summary>
    public static void SettingConstantsData(Music playMusic) {
        float highSpeed = DataManager.HiSpeed;
        //0		1 		2 		3 		4 		5 		6 		7 		8 		9 		10
        //8.3 	7.68 	7.04 	6.41 	5.78	5.15 	4.52	3.9		3.27 	2.64	2.01
        GameSceneConstants.noteMovingTime = 0.062f * highSpeed * highSpeed - 1.37f * highSpeed + 8.3f;
        // Divides a minute by 24 frames per beat, so bpm must be nonzero; at 150 bpm this gives 60
        // / 3600 ≈ 0.0167 s per frame.
        GameSceneConstants.gameSceneSecondsPerFrame = 60.0f / (playMusic.bpm * 24);
    }

    /// <summary>
    /// ハイスピードにしたがって、数値を再計算する (ST)
    /// </summary>
    public static void SettingConstantsData(STMusic playMusic) {
        float highSpeed = DataManager.HiSpeed;
        // Same two formulas as the Music overload, so both song types get identical timing for
        // equal hi-speed and bpm.
        GameSceneConstants.noteMovingTime = 0.062f * highSpeed * highSpeed - 1.37f * highSpeed + 8.3f;
        GameSceneConstants.gameSceneSecondsPerFrame = 60.0f / (playMusic.bpm * 24);
    }

    #endregion
    #region "Analytics Function"
    //---------"Analytics Function"------------//

    /// <summary>
    /// GoogleAnalyticsLogs.
    /// </summary>
    public static void GoogleAnalyticsLogEvent(string eventCategory, string eventAction, string eventLabel, long value = 1) {
        // Events go out only when Unity reports some network reachability; with no tracker
        // instance the call returns silently, and with no network only a debug message is logged.
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            if (GoogleAnalyticsV4.getInstance() == null) {
                return;
            }
            GoogleAnalyticsV4.getInstance().LogEvent(eventCategory, eventAction, eventLabel, value);
        } else {
            Debug.Log("Network is not reachable.");
        }
    }
    #endregion

    //---------"Layer"------------//
    public static void SetLayerRecursively(GameObject obj, string layername) {
        // Sets this object first, then recurses depth-first into each child, so the whole
        // hierarchy under obj ends on the same layer; the name is looked up again at every level.
        obj.layer = LayerMask.NameToLayer (layername);
        for (int i = 0; i < obj.transform.childCount; i++) {
            SetLayerRecursively (obj.transform.GetChild (i).gameObject, layername);
        }
    }

    //---------"Position"------------//

    /// <summary>
    /// スクリーン 座標 -> ワールド 座標
    /// </summary>
    /// <param name="screenPos">Screen pos.</param>
    public static Vector3 ScreenToWorldPos(Vector3 screenPos) {
        //screenPosからViewportPositionを生成
        Vector3 viewportPos = Camera.main.ScreenToViewportPoint(screenPos);
        // Viewport z is the distance in front of the camera; negating the camera's z puts the
        // result on the world plane z = 0 when the camera sits on the negative-z side looking
        // along +z without rotation.
        viewportPos.z = Camera.main.transform.position.z * -1;

        Vector3 worldPos = Camera.main.ViewportToWorldPoint(viewportPos);
        return worldPos;
    }

    /// <summary>
    /// ワールド 座標 -> スクリーン 座標
    /// </summary>
    /// <param name="worldPos">World position.</param>
    public static Vector3 WorldToScreenPos(Vector3 worldPos) {
        // z is forced to 0, so any input is projected from the z = 0 plane, and the returned
        // screen z is also 0 rather than a depth.
        worldPos.z = 0.0f;

        Vector3 viewportPos = Camera.main.WorldToViewportPoint(worldPos);
        viewportPos.z = 0;
        Vector3 screenPos = Camera.main.ViewportToScreenPoint(viewportPos);
        return screenPos;
    }

    /// <summary>
    /// GUI座標 -> ワールド 座標
    /// </summary>
    /// <param name="screenPos"></param>
    /// <returns></returns>
    public static Vector3 UIScreenToWorldPos(Vector2 screenPos) {
        //X, Yが画面サイズの半分だけ足されてるので、この計算で原点にに合わせる
        Vector2 screenHalf = new Vector2(Screen.width / 2, Screen.height / 2);
        Vector2 screenSize = new Vector2(Screen.width, Screen.height);

        // Height is rebuilt from width and the native aspect, which makes ratioY equal ratioX
        // (both Screen.width / nativeSize.x); e.g. a native width of 1136 on a 2272-pixel-wide
        // screen gives a ratio of 2.
        screenSize.y = screenSize.x * (GameSceneConstants.nativeSize.y / GameSceneConstants.nativeSize.x);

        float ratioX = screenSize.x / GameSceneConstants.nativeSize.x;
        float ratioY = screenSize.y / GameSceneConstants.nativeSize.y;

        // screenPos is an offset from the screen centre in native UI units, scaled here to pixels,
        // so (100, 50) becomes centre + (200, 100) in the example above; screenHalf came from
        // integer division, so an odd width such as 1081 puts the centre at 540.
        screenHalf.x += screenPos.x * ratioX;
        screenHalf.y += screenPos.y * ratioY;

        // The rescaled point then goes through ScreenToWorldPos, so it also lands on the z = 0
        // plane as seen by Camera.main.
        return ScreenToWorldPos(screenHalf);
    }

    /// <summary>
    /// ワールド 座標(名前のカメラ) -> UI 座標。UIはスクリーンスペースのキャンバスに置かれ、
    /// その位置がスクリーン座標そのもの。
    /// </summary>
    public static Vector3 WorldToUIScreenPos(Vector3 worldPos, RectTransform uiRect, string cameraName) {
        // GameObject.Find searches by name on every call and finds only active objects; the camera
        // it finds is used here instead of Camera.main.
        Camera worldCamera = GameObject.Find(cameraName).GetComponent<Camera>();
        Vector3 screenPos = worldCamera.WorldToScreenPoint(worldPos);
        // The projected depth is replaced by the UI element's own z, so assigning the result to
        // uiRect.position keeps the element in its canvas plane.
        screenPos.z = uiRect.position.z;
        return screenPos;
    }

    #region "Orientation Function"
    //---------"Orientation Function"------------//


    /// <summary>
    /// 画面を回転許可状態にする関数
    /// </summary>
    public static void SetOrientation() {
        // Locks autorotation to the landscape side the device currently faces; portrait or any
        // other reading allows both landscape sides.
        switch (GetOrientation()) {
        case DeviceOrientation.LandscapeLeft:/*0.Unknown   1.Portrait  2.PortraitUpsideDown  3.LandscapeLeft  4.LandscapeRight  5.FaceUp  6.FaceDown*/
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = false;
            break;
        case DeviceOrientation.LandscapeRight:/*0.Unknown   1.Portrait  2.PortraitUpsideDown  3.LandscapeLeft  4.LandscapeRight  5.FaceUp  6.FaceDown*/
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = true;
            break;
        default:
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            break;
        }
    }

    /// <summary>
    /// 画面を回転許可状態にする関数
    /// </summary>
    public static void SetOrientation(bool left, bool right) {
        // Sets both landscape autorotation flags directly, without consulting the device
        // orientation.
        Screen.autorotateToLandscapeLeft = left;
        Screen.autorotateToLandscapeRight = right;
    }

    private static DeviceOrientation GetOrientation() {
        DeviceOrientation orientation = Input.deviceOrientation;

        // Unknown, FaceUp and FaceDown say nothing about screen direction, so the screen's aspect
        // decides: taller than wide counts as Portrait, otherwise LandscapeLeft, and a flat device
        // in landscape therefore locks SetOrientation to the left side.
        if (orientation == DeviceOrientation.Unknown ||
            orientation == DeviceOrientation.FaceUp ||
            orientation == DeviceOrientation.FaceDown) {
            orientation = (Screen.width < Screen.height) ? DeviceOrientation.Portrait : DeviceOrientation.LandscapeLeft;//0.Unknown   1.Portrait  2.PortraitUpsideDown  3.LandscapeLeft  4.LandscapeRight  5.FaceUp  6.FaceDown
        }
        return orientation;
    }

    #endregion

	//-------"Device Information"------//
	/// <summary>
	/// 端末依存情報を取得する
	/// </summary>
	/// <returns>利用可能な記憶容量</returns>
	public static int GetDeviceStorageSpace()
	{
		// Passes through the value CLDeviceStorage exposes, with no unit conversion here.
		int storageAvailable = CLDeviceStorage.storageAvailableMb;
		return storageAvailable;
	}

	/// <summary>
	/// 端末依存情報を取得する
	/// </summary>
	/// <returns>AndroidのAPIレベル。Android以外はint.MaxValue(制限なし)</returns>
	public static int GetAPILevel()
	{
		// SystemInfo.operatingSystem is "Android OS 9 / API-28 (...)" on Android.
		string os = SystemInfo.operatingSystem;
		// Without an "API-" marker the platform is treated as unrestricted.
		int index = os.IndexOf("API-");
		if (index < 0)
		{
			return int.MaxValue;
		}
		int end = index + 4;
		// Scans forward over digits only: for "Android OS 9 / API-28 (...)" the index points at
		// "API-", end stops after "28" and Substring yields "28"; if no digit follows the marker
		// the substring is empty and int.Parse throws.
		while (end < os.Length && char.IsDigit(os[end]))
		{
			end++;
		}
		return int.Parse(os.Substring(index + 4, end - index - 4));
	}

	/// <summary>
	/// 言語設定のキー(Constants.LANGUAGE_*)からサーバーに送る言語コードを返す。知らないキーは英語。
	/// </summary>
	public static string GetLanguageCode(string language)
	{
		// String == compares by value, so any unmatched key, null included, falls through to the
		// English code.
		if (language == Constants.LANGUAGE_JAPANESE) return Constants.LANGUAGE_CODE_JAPANESE;
		if (language == Constants.LANGUAGE_KOREAN) return Constants.LANGUAGE_CODE_KOREAN;
		if (language == Constants.LANGUAGE_CHINESE_SI) return Constants.LANGUAGE_CODE_CHINESE_SI;
		if (language == Constants.LANGUAGE_CHINESE_TR) return Constants.LANGUAGE_CODE_CHINESE_TR;
		return Constants.LANGUAGE_CODE_ENGLISH;
	}

	/// <summary>
	/// 端末依存情報を取得する
	/// </summary>
	/// <returns>端末のモデル名</returns>
	public static string GetDeviceName()
	{
		string deviceName = SystemInfo.deviceModel;
		return deviceName;
	}

	/// <summary>
	/// 端末依存情報を取得する
	/// </summary>
	/// <returns>端末のOS</returns>
	public static string GetDeviceOS()
	{
		// Returns the raw operating-system string, the same text GetAPILevel parses.
		string deviceOS = SystemInfo.operatingSystem;
		return deviceOS;
	}
}
