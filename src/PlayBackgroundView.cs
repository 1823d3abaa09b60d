/*
 * Picks the play panel's background sprite: index 0 for normal lists and index 1 when the list
 * type is Another, so the array needs both entries.
 */
using UnityEngine;

public class PlayBackgroundView : MonoBehaviour
{
　　
　　[SerializeField] private GameObject m_background;
　　[SerializeField] private Sprite[] m_backgroundSprites;

　　private enum SpriteType
　　{
　　　　NORMAL,
　　　　SPECIAL,
　　}

　　public void SetUp()
　　{
　　　　var spriteType = SpriteType.NORMAL;
　　　　if (DataManager.listType == DataManager.ListType.Another)
　　　　{
　　　　　　spriteType = SpriteType.SPECIAL;
　　　　}
　　　　
　　　　var sprite = m_backgroundSprites[(int)spriteType];
　　　　m_background.GetComponent<UI2DSprite>().sprite2D = sprite;
　　}
}
