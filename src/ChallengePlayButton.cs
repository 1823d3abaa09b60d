/*
 * Starts the daily challenge: it flags the play data, selects the challenge song, saves the
 * current difficulty and list type into ChallengeDayMainView, switches both to the challenge
 * score's values, then hands over to the list scene's play entry.
 */
using UnityEngine;

public class ChallengePlayButton : MonoBehaviour {

	public void OnClickChallengePlayButtonCallBack()
	{
	    if (DataManager.GetInstance().playData == null)
        {
            DataManager.GetInstance().playData = new PlayData();
        }
	    DataManager.GetInstance().playData.isDailyChallenge = true;
		{
            var commonScoreID = DataManager.GetInstance().dailyChallengeModel.commonScoreID;
            ListSceneManager.s_instance.selectMusic = Music.GetDataWithId(Score.GetScoreWithId(commonScoreID).music);
		    ChallengeDayMainView.beforeDifficultyType = DataManager.difficultyType;
		    ChallengeDayMainView.beforeListType = DataManager.listType;
		    var difficulty = Score.GetScoreWithId(commonScoreID).difficulty;
			// Stores the score's difficulty in DataManager and switches on it. E, N, H and EH use
			// the normal list and SP the another list; any other value throws after the difficulty
			// has already been stored.
			switch (DataManager.difficultyType = difficulty)
			{
				case "E":
				case "N":
				case "H":
				case "EH":
				    DataManager.listType = DataManager.ListType.Normal;
				    break;
                case "SP":
				    DataManager.listType = DataManager.ListType.Another;
					break;

                default:
					throw new System.ArgumentOutOfRangeException();
		}

            ListSceneManager.s_instance.OnClickListMainScrollIconCallBack();
        }
	}
}
