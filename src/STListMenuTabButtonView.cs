/*
 * Shows or hides the linked main view to match this object's CLToggleView state, both on Setup and
 * on each click. ChangeGameObject switches the toggle's interactivity and dims its target graphic
 * to 0.8 alpha while it is disabled.
 */
using CLTypes;
using CLViews;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class STListMenuTabButtonView : MonoBehaviour {

    [SerializeField]
    private GameObject _mainView;
    [SerializeField]
    private Animator _listSceneCanvasAnimator;

    public void Setup() {
        ChangeMainViewActive();
    }

    /// <summary>
    /// Returns the toggle state so that callers can branch on it.
    /// </summary>
    private bool ChangeMainViewActive() {
        bool isOn = gameObject.GetComponent<CLToggleView>().IsOn();
        _mainView.SetActive(isOn);
        return isOn;
    }

    public void OnClickButton() {
        if (ChangeMainViewActive()) {
        }
    }

    public void ChangeDifficult() {

    }
    
    public void ChangeGameObject(bool flag) {
        GetComponent<CLToggleView>().toggle.interactable = flag;
        if (flag == false) {            
            GetComponent<Toggle>().targetGraphic.color = new Color(1f, 1f, 1f, 0.8f);            
        } else
        {
            GetComponent<Toggle>().targetGraphic.color = new Color(1f, 1f, 1f, 1f);
        }
    }
}
