/*
 * Shows the difficulty selector. For the Another list type it switches to the special container;
 * otherwise it highlights the button whose difficulty matches the global selection.
 */
using UnityEngine;

public class PlayMainDifficulty : MonoBehaviour
{

  [SerializeField] private GameObject m_difficultyNormalConteiner;
  [SerializeField] private GameObject m_difficultySpecialConteiner;
	[SerializeField] private PlayMainDifficultyButton[] _playMainDifficultyButtons = new PlayMainDifficultyButton[2];

	public void SetUp()
	{
	　　if (DataManager.listType == DataManager.ListType.Another)
    {
      m_difficultyNormalConteiner.SetActive(false);
      m_difficultySpecialConteiner.SetActive(true);
    }
    else
    {
      SetDifficultySprite();
    }
	}

  private void SetDifficultySprite()
  {
    for (int i = 0; i < _playMainDifficultyButtons.Length; i++)
    {
      // Every button is reset first, so after the loop only the matching one is left selected;
      // with no match, none is.
      _playMainDifficultyButtons[i].SetUpUnSelectedButton();

      if (_playMainDifficultyButtons[i].difficulty == DataManager.difficultyType)
      {
        _playMainDifficultyButtons[i].SetUpSelectedButton();
      }

    }
  }

  public void OnClickDifficultyButtonCallBack()
  {
    SetDifficultySprite();
  }
}
