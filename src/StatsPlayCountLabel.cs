/*
 * Shows the user's stored play count as a plain integer when SetUp is called.
 */
using UnityEngine;

public class StatsPlayCountLabel : MonoBehaviour
{
　　[SerializeField] private UILabel _playCountLabel;

	public void SetUp()
  {
    var playCount = DataManager.GetInstance().UserData.playcount;
    _playCountLabel.text = playCount.ToString();
	}
}
