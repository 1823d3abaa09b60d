/*
 * Fills the result scene's song labels: the title, the composer looked up by the music's author
 * id, and a line such as "<difficulty> Level 12".
 */
using UnityEngine;

public class ResultMusicView : MonoBehaviour
{
	[SerializeField]
	private UILabel _musicTitleLabel;

    [SerializeField]
    private UILabel _composerLabel;

    [SerializeField]
    private UILabel _levelLabel;

    public void SetUp(PlayData data)
    {
        _musicTitleLabel.text = data.music.name;
        _composerLabel.text = Author.GetDataWithId(data.music.author).name;

        _levelLabel.text = Score.GetDifficulty(data.score.difficulty) + " Level " + data.score.level;
    }
}
