using CLDB;
using UnityEngine;

public class STUserHelper {
    public STUserHelper()
    {

    }
    
    //CSRFのアクセスキー保存
    public static void SetCsrftoken(string csrftoken)
    {
        PlayerPrefs.SetString(NetworkConstants.CSRFTOKEN, csrftoken);
    }
    public static string GetCsrftoken()
    {
        return PlayerPrefs.GetString(NetworkConstants.CSRFTOKEN);
    }

    //キーチェーンユーザー保存
    public static void SetPublicKey(string publicKey)
    {
        CLKeychainNative.SetString(NetworkConstants.PUBLIC_KEY, publicKey);
    }

    public static string GetPublicKey()
    {
        string publicKey = string.Empty;
        publicKey = CLKeychainNative.GetString(NetworkConstants.PUBLIC_KEY);
        return publicKey;
    }

    public static string GetUserName()
	{
		return PlayerPrefs.GetString (NetworkConstants.USERNAME);
	}

    public static void SetUserName(string username)
    {
        PlayerPrefs.SetString(NetworkConstants.USERNAME, username);
    }

    public static string GeneratePassword()
    {
        string password = RandomNameManager.GeneratePassword(32);
        return password;
    }

    public static void SetPassword(string password)
    {
        PlayerPrefs.SetString(NetworkConstants.PASSWORD, password);
    }

    public static string GetPassword()
    {
        return PlayerPrefs.GetString(NetworkConstants.PASSWORD, "pass");
    }

	public static string GetBackUpPhrase()
	{
		return PlayerPrefs.GetString (NetworkConstants.CLOUD_PHRASE);
	}

	public static void SetBackUpPhrase(string cloudPhrase)
    {
        PlayerPrefs.SetString(NetworkConstants.CLOUD_PHRASE, cloudPhrase);
    }

	public static string GenerateUserAsignKey()
	{
        string userAssignKey = string.Empty;
        userAssignKey = CreateAssignKey.RandomString(128);
        Debug.Log("Set_User_Assign_Key");
        CLKeychainNative.SetString(NetworkConstants.USER_ASSIGNED_KEY, userAssignKey);
		return userAssignKey;
	}

    public static void SetUserAsignKey(string key)
    {
        CLKeychainNative.SetString(NetworkConstants.USER_ASSIGNED_KEY, key);
    }

    public static string GetClientVersion()
    {
        string clientVersion = string.Empty;
#if UNITY_ANDROID
        clientVersion = NetworkConstants.ANDROID_CLIENT_VERSION;
#endif
        return clientVersion;
    }
}
