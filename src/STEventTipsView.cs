/*
 * Shows event tips one page at a time. Setup hands the tips to the shared STTipsManager, which
 * holds the current position. The next and back buttons move that position and display the content
 * it returns.
 */
using UnityEngine;
using CLViews;

public class STEventTipsView : MonoBehaviour
{
    [SerializeField]
    CLTextView _titleText;

    [SerializeField]
    CLImageView _tipsImage;

    void Start ()
    {
    }

    public void Setup(STTips tipsModel)
    {
        STTipsManager.instance.SetupTips(tipsModel, true);
        ShowContent(STTipsManager.instance.GetCurrentTipsContent());
    }

    void ShowContent(STTipsContent content)
    {
        _titleText.SetText(content.title);
        _tipsImage.SetSprite(content.image);
    }

    public void OnClickNextButton()
    {
        ShowContent(STTipsManager.instance.GoNext());
    }
    public void OnClickBackButton()
    {
        ShowContent(STTipsManager.instance.GoBack());
    }
}
