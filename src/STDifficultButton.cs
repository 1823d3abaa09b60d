/*
 * Swaps the CLSimpleButtonView sprite on this GameObject between an over sprite and a default
 * sprite, both set in the inspector.
 */
using UnityEngine;

public class STDifficultButton : MonoBehaviour
{
    [SerializeField]
    private Sprite _defaultSprite;
    [SerializeField]
    private Sprite _overSprite;

    public void ChangeToOverSprite()
    {
        gameObject.GetComponent<CLViews.CLSimpleButtonView>().SetSprite(_overSprite);
    }

    public void ChangeToDefaultSprite()
    {
        gameObject.GetComponent<CLViews.CLSimpleButtonView>().SetSprite(_defaultSprite);
    }
}
