using UnityEngine;

public class StatsPlayCountLabel : MonoBehaviour
{
　　[SerializeField] private UILabel _playCountLabel;

	public void SetUp()
  {
    // Shows the value from GetTotalScore as the play count.
    var playCount = DatabaseManager.GetInstance().GetTotalScore();
    _playCountLabel.text = playCount.ToString();
	}
}
