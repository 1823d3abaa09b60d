/*
 * Sets the alpha of every listed label, sprite, 2D sprite and widget to zero in Awake, keeping
 * their RGB, and does the same for the listed panels. Awake runs before any Start, so these
 * elements begin invisible and later fade-ins start from zero.
 */
using UnityEngine;

public class ListStartAnimationViewSetting : MonoBehaviour
{
    [SerializeField]
    UILabel[] m_startOpacityZeroLabels;
    [SerializeField]
    UISprite[] m_startOpacityZeroSprites;
    [SerializeField]
    UI2DSprite[] m_startOpacityZero2DSprites;
    [SerializeField]
    UIWidget[] m_startOpacityZeroWidgets;
    [SerializeField]
    UIPanel[] m_startOpacityZeroPanel;

    void Awake()
    {
        foreach(UILabel label in m_startOpacityZeroLabels){
            label.color = new Color(label.color.r,label.color.g,label.color.b,0.0f);
        }

        foreach(UISprite sprite in m_startOpacityZeroSprites){
            sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,0.0f);
        }

        foreach(UI2DSprite sprite in m_startOpacityZero2DSprites){
            sprite.color = new Color(sprite.color.r,sprite.color.g,sprite.color.b,0.0f);
        }

        foreach(UIWidget widget in m_startOpacityZeroWidgets){
            widget.color = new Color(widget.color.r,widget.color.g,widget.color.b,0.0f);
        }

        foreach(UIPanel panel in m_startOpacityZeroPanel){
            panel.alpha = 0.0f;
        }
    }
}
