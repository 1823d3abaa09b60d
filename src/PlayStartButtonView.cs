/*
 * Picks the start button sprite: index 0 normally and index 1 when the list type is Another, so
 * the array needs at least two entries.
 */
using UnityEngine;

public class PlayStartButtonView : MonoBehaviour
{

  [SerializeField] private GameObject m_startBtn;
  [SerializeField] private GameObject m_startBtnEffect;
  [SerializeField] private Sprite[] m_startBtnSprites;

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

    var sprite = m_startBtnSprites[(int)spriteType];
    m_startBtn.GetComponent<UI2DSprite>().sprite2D = sprite;
  }
}
