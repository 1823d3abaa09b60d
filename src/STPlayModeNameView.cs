/*
 * At Start, sets this object's CLTextView to the localization key for the current play mode, and
 * sets the optional description text to the matching description key. FREE, RATING, RANDOM and
 * CHALLENGE each have a pair of keys, and any other mode leaves both texts untouched.
 */
using CLViews;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// RequireComponent ensures that the GetComponent&lt;CLTextView&gt; calls below find a component on
/// this object.
/// </summary>
[RequireComponent(typeof(CLTextView))]
public class STPlayModeNameView : MonoBehaviour
{
    [SerializeField]
    private CLTextView _descriptionText;

	// Use this for initialization
	void Start ()
    {
        switch (DataManager.GetInstance().playMode)
        {
            case PlayMode.FREE:
                gameObject.GetComponent<CLTextView>().SetText("LOCALIZATION_MODE_TITLE_FREE");
                // The description view is optional, and Unity's object truth test skips it when it
                // is unassigned or destroyed.
                if (_descriptionText)
                {
                    _descriptionText.SetText("LOCALIZATION_FREE_MODE_DESCRIPTION");
                }
                break;
            case PlayMode.RATING:
                gameObject.GetComponent<CLTextView>().SetText("LOCALIZATION_MODE_TITLE_RATING");
                if (_descriptionText)
                {
                    _descriptionText.SetText("LOCALIZATION_RATING_MODE_DESCRIPTION");
                }
                break;
            case PlayMode.RANDOM:
                gameObject.GetComponent<CLTextView>().SetText("LOCALIZATION_MODE_TITLE_RANDOM");
                if (_descriptionText)
                {
                    _descriptionText.SetText("LOCALIZATION_RANDOM_MODE_DESCRIPTION");
                }
                break;
            case PlayMode.CHALLENGE:
                gameObject.GetComponent<CLTextView>().SetText("LOCALIZATION_MODE_TITLE_CHALLENGE");
                if (_descriptionText)
                {
                    _descriptionText.SetText("LOCALIZATION_CHALLENGE_MODE_DESCRIPTION");
                }
                break;
        }
	}
}
