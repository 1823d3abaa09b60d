/*
 * Holds the skin choice for the current user character and submits it. The scroll view and the
 * skin toggles write the chosen id into characterSkinId, and the OK button sends it together with
 * the character id. A reply with status 200 stores the skin locally and returns to the previous
 * scene.
 */
using LitJson;
using UnityEngine;

public class STCharacterSkinSceneController : STSceneController<STCharacterSkinSceneController> {
    private int _characterId;
    private int _currentCharacterSkinId;

    [SerializeField]
    private STCharacterSkinScrollView _scrollView;

    #region getter/setter
    public int characterSkinId {
        get {
            return _currentCharacterSkinId;
        }
        // Written by the skin toggles when one turns on; OK sends whatever value is here.
        set {
            _currentCharacterSkinId = value;
        }
    }
    #endregion

    public override void Awake () {
        if (this != SingletonMonoBehaviour<STCharacterSkinSceneController>.Instance) {
            Destroy(this);
            return;
        }
        base.Awake();
    }

    public override string GetSceneName() {
        return STSceneNameConstants.STCHARACTER_SKIN_SCENE;
    }

	protected override void OnSceneEnable()
    {
        SingletonMonoBehaviour<STRootSceneManager>.Instance.SetMainMenuVisible(false);
        SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(true);
    }

    // Use this for initialization
    private void Start () {
        Setup();
    }

    private void Setup() {
        // The character comes from the manager's current user character and is read once, on
        // Start.
        _characterId = STModelManager<STCharacterManager>.instance.GetCurrentUserCharacter().characterId;
        _scrollView.Setup(_characterId);
    }

    public void OnClickOKButton() {
        CLHttpRequest request = HttpRequestCreator.ChangeCharacterSkinRequest(_characterId, _currentCharacterSkinId, OnSuccessCharacterSkin, OnFailCharacterSkin);
        // The request is sent once, with retrying turned off.
        request.SetIsRetry(false);
        request.send();
    }

    private void OnSuccessCharacterSkin(JsonData jd) {
        int status = STJsonHelper.getInt(jd, "status", 0);
        // Only status 200 counts as success; a missing status reads as 0 and shows the error
        // dialog.
        if (status != 200) {
            CLHttpRequest.OnRequestFailed("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR");
            return;
        }

        // The local skin is set only after the server accepts it; then the scene returns.
        STModelManager<STCharacterManager>.instance.SetCharacterCurrentSkin(_characterId, _currentCharacterSkinId);
        SingletonMonoBehaviour<STSceneLoader>.Instance.BackScene();
    }

    private void OnFailCharacterSkin(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response) {
        Debug.Log("faild to changeCharacterSkin");
    }
}
