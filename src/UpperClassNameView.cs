/*
 * On Start, fills a serialized list of labels with localized class names by position: indices 0 to
 * 5 get beginner through legend, and any further labels get the beginner text again.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpperClassNameView : MonoBehaviour
{
    [SerializeField]
    private List<UILabel> _labelList;

    void Start()
    {
        int index = 0;
        foreach (UILabel uiLabel in _labelList)
        {
            switch (index)
            {
                case 0:
                    uiLabel.text = Localization.Get("LOCALIZATION_CLASS_BEGINNER", true);
                    break;
                case 1:
                    uiLabel.text = Localization.Get("LOCALIZATION_CLASS_ROOKIE", true);
                    break;
                case 2:
                    uiLabel.text = Localization.Get("LOCALIZATION_CLASS_REGULAR", true);
                    break;
                case 3:
                    uiLabel.text = Localization.Get("LOCALIZATION_CLASS_ACE", true);
                    break;
                case 4:
                    uiLabel.text = Localization.Get("LOCALIZATION_CLASS_MASTER", true);
                    break;
                case 5:
                    uiLabel.text = Localization.Get("LOCALIZATION_CLASS_LEGEND", true);
                    break;
                default:
                    uiLabel.text = Localization.Get("LOCALIZATION_CLASS_BEGINNER", true);
                    break;
            }

            // index counts labels in list order, so the order set in the inspector decides which
            // class name each label shows.
            ++index;
        }
    }
}
