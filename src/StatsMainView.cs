/*
 * On Start, each label shows a count read from the list scene's stats data against one shared
 * maximum. The total score is shown zero-padded.
 */
using UnityEngine;

public class StatsMainView : MonoBehaviour
{
	[SerializeField] private UILabel _rankLabel;
	[SerializeField] private UILabel _fullComboLabel;
	[SerializeField] private UILabel _allPerfectLabel;
	[SerializeField] private UILabel _totalScore;
	
	[SerializeField] private UIPanel _statsPanel;
	

	
	private void Start()
	{
	  // Allows three charts per song plus the special charts; for example, 20 songs and 5 special
	  // charts give a maximum of 65.
	  var maxLength = Music.GetDataList().Count * 3 + Score.GetSpecialScoreCount();

	  SetUpRank(maxLength);
    SetUpFullCombo(maxLength);
    SetUpAllPerfect(maxLength);
    SetUpTotalScore();
    
	}
	
   private void SetUpRank( int maxLength )
    {
      var rankCount = ListSceneManager.s_instance.statsDataStruct.ranksCount;
      _rankLabel.text = rankCount + " / " + maxLength;
    }

    private void SetUpFullCombo( int maxLength )
    {
      var fulcomboCount = ListSceneManager.s_instance.statsDataStruct.fullcomboCount;
      _fullComboLabel.text = fulcomboCount + " / " + maxLength;
    }

    private void SetUpAllPerfect( int maxLength )
    {
      var allPerfectCount = ListSceneManager.s_instance.statsDataStruct.allperfectCount;
      _allPerfectLabel.text = allPerfectCount + " / " + maxLength;
    }

    private void SetUpTotalScore()
    {
      var totalScore = ListSceneManager.s_instance.statsDataStruct.totalScore;
      // Pads to as many digits as the regular chart count times MAX_SCORE has. If that product is
      // 50000000, the format is D8 and 1234 shows as 00001234.
      var digit = "D" + (RegularScore.GetDataList().Count * (int)GameSceneConstants.MAX_SCORE).ToString().Length;
      _totalScore.text = totalScore.ToString(digit);
    }

}
