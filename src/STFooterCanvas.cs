/*
 * Footer bar of toggles that switch the app's main screens through the STRootSceneManager
 * singleton, plus a badge for the friend count. OnClick runs when a toggle changes, reads the
 * active toggle from toggleGroup and routes by that toggle's GameObject name. It remembers that
 * toggle in _previousToggle, so a repeat tap on the current screen is ignored. The other methods
 * disable, select or reset footer toggles by FooterButtonType and set or read the friend badge.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using CLViews;

public class STFooterCanvas : MonoBehaviour {
    /// <summary>
    /// The values double as indexes into _fotterToggles, so the serialized array must list the
    /// toggles in this order.
    /// </summary>
    public enum FooterButtonType {
        HOME = 0,
        CHARACTER,
        SHOP,
        FRIEND,
        OPTION,
        MAX_FOOTER_BUTTON_TYPE_COUNT,
    }
    
    public ToggleGroup toggleGroup;

    private Toggle _previousToggle;
    [SerializeField] private CLToggleView[] _fotterToggles;
    [SerializeField] private CLBadgeView _friendBadgeView;

    private void Start() {
    }

    public void OnClick(bool state){
        // Toggle callbacks also fire for the toggle being switched off; only the on event
        // navigates.
        if (state)
        {
            Toggle toggle = toggleGroup.ActiveToggles().FirstOrDefault();

            if (_previousToggle != null && _previousToggle.name == toggle.name)
            {
                return;
            }

            switch (toggle.name)
            {
                case "Home":
                    // When the home scene is already loaded, this hides the back button and calls
                    // RemoveAllScenes with the home scene's name instead of moving to home anew.
                    STSceneLoader sceneLoader = SingletonMonoBehaviour<STSceneLoader>.Instance;
                    if(  sceneLoader.IsLoaded(STSceneNameConstants.STHOME_SCENE) ) {
                        SingletonMonoBehaviour<STRootSceneManager>.Instance.ChangeActiveBackButton(false);
                        sceneLoader.RemoveAllScenes(STSceneNameConstants.STHOME_SCENE);
                    } else {
                        SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveHomeScene(false);
                    }
                    break;
                case "Character":
                    SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveCharactorScene(true);
                    break;
                case "Shop":
                    SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveShopScene(true);
                    break;
                case "Friend":
                    SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveFriendScene(true);
                    break;
                case "Option":
                    SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveOptionScene(true);
                    break;
                default:
                    Debug.LogError("[ERROR] A footer button you selected is empty.");
                    break;
            }
            _previousToggle = toggle;
        }
    }

    public void SetFooterButtonDisable( FooterButtonType button ){
        _fotterToggles[ (int)button ].toggle.interactable = false;
        _fotterToggles[ (int)button ].toggleText.text.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
    }
    
    public void SetActiveFooterButton( FooterButtonType button ){
        _fotterToggles[ (int)button ].SetIsOn( true );
    }

    public void SetCurrentFooterButtonActive() {
        // Clearing the remembered toggle lets the next OnClick navigate even if the same toggle is
        // tapped again.
        _previousToggle = null;
    }

    public void SetFriendBadgeCount(int count) {
        Debug.Log("set friend badge count " + count);
        _friendBadgeView.SetCount(count);
    }

    public int GetFriendBadgeCount() {
        Debug.Log("check friend badge count " + _friendBadgeView.GetCount());
        return _friendBadgeView.GetCount();
    }
}
