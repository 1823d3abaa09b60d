/*
 * Chooses which result scene background object to show from the played music id.
 */
using UnityEngine;

public class ResultBackgroundView : MonoBehaviour
{

	[SerializeField]
	private GameObject _defaultBackGround;

    [SerializeField]
    private GameObject _lanotaBackGround;

    public void SetUp(PlayData data)
    {
        // Both objects are turned off first, so at most one is active afterwards. Every id,
        // including 55 and 57, ends on the default background.
        _lanotaBackGround.SetActive(false);
        _defaultBackGround.SetActive(false);
        switch (data.music.id)
        {
            case 55:
            case 57:
                _defaultBackGround.SetActive(true);
                break;
            default:
                _defaultBackGround.SetActive(true);
                break;
        }
    }
}
