/*
 * Profile screen controller that applies each profile edit locally before telling the server. Each
 * Send…Request method writes the new value into STPlayer.instance.playerData and redraws
 * profileUIView from it, so the screen changes before the server answers. It then sends one
 * change-user-profile request with the new value in its own slot, filling the other slots with -1
 * or string.Empty. On error, the retry dialog gets a freshly built request that reads the value
 * back from playerData. A successful nickname or icon change also asks STRootSceneManager to
 * reload player data; the other edits stop at the request.
 */
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プロフィール画面のシーンコントローラ
/// </summary>
public class STProfileSceneController : STSceneController<STProfileSceneController>
{
    // プロフィール用UIビュー
    [SerializeField]
    private STProfileUIView profileUIView;

    // クラス一覧ダイアログ
    [SerializeField]
    private GameObject _classListDialogBodyPrefab;

    public override void Awake()
    {
        // Only the registered singleton goes on to base.Awake; any other copy removes this
        // component (Destroy(this) removes the component, not its GameObject) and stops.
        if (this != SingletonMonoBehaviour<STProfileSceneController>.Instance)
        {
            Destroy(this);
            return;
        }
        base.Awake();
    }

    void Start()
    {
        // Hides the main menu and shows the back button for as long as the profile screen is open.
        SingletonMonoBehaviour<STRootSceneManager>.Instance.SetMainMenuVisible(false);
        SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(true);

        // If no view is assigned in the inspector, Start skips the first draw.
        if (!profileUIView)
        {
            return;
        }
        profileUIView.Setup(STPlayer.instance.playerData);
    }

    #region ChangeNickname

    // ニックネーム変更リクエストを送る
    public void SendChangeNickNameRequest(string nickname)
    {
        // プレイヤーのニックネームを更新
        STPlayer.instance.playerData.ChangeNickname(nickname);
        // 画面を更新
        profileUIView.Setup(STPlayer.instance.playerData);
        // リクエストを送る
        CLHttpRequest request = HttpRequestCreator.CreateChangeUserProfile(OnChangeNickNameSuccess, OnChangeNickNameError, -1,-1,-1,-1,-1,string.Empty,nickname);
        // The request goes out after the local update, so the screen keeps the new nickname even
        // if the server has not yet accepted it.
        request.send();
    }

    // リクエストが成功した時
    private void OnChangeNickNameSuccess(LitJson.JsonData jd)
    {
        // プレイヤー情報(nicknameも)最新のものを取得して更新する
        UpdateUserInformation();
    }

    // リクエストがエラーになった時
    private void OnChangeNickNameError(HTTPRequest request, HTTPResponse response)
    {
        // The retry reads playerData.nickname, which SendChangeNickNameRequest has already set, so
        // the retry sends the same nickname as the failed request.
        string currentNickname = STPlayer.instance.playerData.nickname;
        STDialogHelper.ShowConnectionRetryDialog(HttpRequestCreator.CreateChangeUserProfile(OnChangeNickNameSuccess, OnChangeNickNameError, -1,-1,-1,-1,-1,string.Empty,currentNickname));
    }

    #endregion

    #region ChangeIcon

    // アイコン変更リクエストを送る
    public void SendChangeIconRequest(int newId)
    {
        STPlayer.instance.playerData.ChangeIconId(newId);
        profileUIView.Setup(STPlayer.instance.playerData);

        // The icon id goes in the fourth numeric slot; every other slot is -1 or empty.
        CLHttpRequest request = HttpRequestCreator.CreateChangeUserProfile(OnChangeIconRequestSuccess, OnChangeIconRequestError,-1,-1,-1,newId,-1,string.Empty,string.Empty);
        request.send();
    }

    // リクエストが成功した時
    private void OnChangeIconRequestSuccess(LitJson.JsonData jd)
    {
        // A successful icon change reloads the full player data through UpdateUserInformation.
        UpdateUserInformation();
    }

    // リクエストがエラーになった時
    private void OnChangeIconRequestError(HTTPRequest request, HTTPResponse response)
    {
        // The retry reads the icon id stored in playerData, which is the id just sent.
        int iconId = STPlayer.instance.playerData.iconId;
        STDialogHelper.ShowConnectionRetryDialog(HttpRequestCreator.CreateChangeUserProfile(OnChangeIconRequestSuccess, OnChangeIconRequestError,-1,-1,-1,iconId,-1,string.Empty,string.Empty));
    }

    #endregion

    #region ChangHonorary
    public void SendChangeHonoraryRequest(int newId)
    {
        STPlayer.instance.playerData.ChangeHonoraryId(newId);
        profileUIView.Setup(STPlayer.instance.playerData);

        // The honorary id goes in the second numeric slot.
        CLHttpRequest request = HttpRequestCreator.CreateChangeUserProfile(OnSendChangeHonoraryRequestSuccess, OnSendChangeHonoraryRequestError,-1,newId,-1,-1,-1,string.Empty,string.Empty);
        request.send();
    }

    // リクエストが成功した時
    private void OnSendChangeHonoraryRequestSuccess(LitJson.JsonData jd)
    {
        // プレイヤー情報を更新する必要はない
    }

    // リクエストがエラーになった時
    private void OnSendChangeHonoraryRequestError(HTTPRequest request, HTTPResponse response)
    {
        // The retry resends the honorary id that SendChangeHonoraryRequest stored in playerData.
        int honoraryId = STPlayer.instance.playerData.honoraryId;
        STDialogHelper.ShowConnectionRetryDialog(HttpRequestCreator.CreateChangeUserProfile(OnSendChangeHonoraryRequestSuccess, OnSendChangeHonoraryRequestError,-1,honoraryId,-1,-1,-1,string.Empty,string.Empty));
    }
    #endregion

    #region ChangeFavoriteMusic

    public void SendChangeFavoriteMusicRequest(int newId)
    {
        STPlayer.instance.playerData.ChangeFavoriteMusic(newId);
        profileUIView.Setup(STPlayer.instance.playerData);

        // The favorite music id goes in the fifth numeric slot.
        CLHttpRequest request = HttpRequestCreator.CreateChangeUserProfile(OnChangeFavoriteMusicSuccess, OnChangeFavoriteMusicError, -1,-1,-1,-1,newId,string.Empty,string.Empty);
        request.send();
    }

    // リクエストが成功した時
    private void OnChangeFavoriteMusicSuccess(LitJson.JsonData jd)
    {
        // プレイヤー情報を更新する必要はない
    }

    // リクエストがエラーになった時
    private void OnChangeFavoriteMusicError(HTTPRequest request, HTTPResponse response)
    {
        int favoriteMusic = STPlayer.instance.playerData.favoriteMusic;
        STDialogHelper.ShowConnectionRetryDialog(HttpRequestCreator.CreateChangeUserProfile(OnChangeFavoriteMusicSuccess, OnChangeFavoriteMusicError,-1,-1,-1,-1,favoriteMusic,string.Empty,string.Empty));
    }

    #endregion

    #region ChangeShortDescription
    public void SendChangeShortDescriptionRequest(string shortDescription)
    {
        STPlayer.instance.playerData.ChangeShortDescription(shortDescription);
        profileUIView.Setup(STPlayer.instance.playerData);

        // The short description takes the first text slot, and the nickname slot is left empty.
        CLHttpRequest request = HttpRequestCreator.CreateChangeUserProfile(OnChangeShortDescriptionSuccess, OnChangeShortDescriptionError, -1,-1,-1,-1,-1,shortDescription,string.Empty);
        request.send();
    }

    // リクエストが成功した時
    private void OnChangeShortDescriptionSuccess(LitJson.JsonData jd)
    {
        // プレイヤー情報を更新する必要はない
    }

    // リクエストがエラーになった時
    private void OnChangeShortDescriptionError(HTTPRequest request, HTTPResponse response)
    {
        string shortDescription = STPlayer.instance.playerData.shortDescription;
        STDialogHelper.ShowConnectionRetryDialog(HttpRequestCreator.CreateChangeUserProfile(OnChangeShortDescriptionSuccess, OnChangeShortDescriptionError, -1,-1,-1,-1,-1,shortDescription,string.Empty));
    }
    #endregion

    /// <summary>
    /// Passes the refresh to STRootSceneManager, which reloads the player data.
    /// </summary>
    private void UpdateUserInformation()
    {
        STRootSceneManager.instance.UpdateUserInformationPlayerData();
    }

    public void ShowClassListDialog()
    {
        // Shows a dialog whose body is built from the class list prefab, using localization keys
        // for the title and the close button.
        CLDialogController.Instance.ShowDialog("LOCALIZATION_CLASS_LIST",
            _classListDialogBodyPrefab, "LOCALIZATION_ALERT_CLOSE", null);
    }
}
