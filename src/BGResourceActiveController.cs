/*
 * Picks the background on Awake and tells the game-scene menu manager which scene path and
 * animation hash to use for it.
 */
using UnityEngine;

public class BGResourceActiveController : MonoBehaviour
{
	[SerializeField]
	private GameObject defaultBGResource;

	public BGResourceActiveController()
	{
	}

	private void Awake()
	{
		// The object is hidden first and turned on again below; whichever branch runs, it ends up
		// active and the manager gets the same path and hash constants.
		this.defaultBGResource.SetActive(false);
		int hash = DataManager.GetInstance().playData.music.id;
		if (hash == 55 || hash == 57)
		{
			this.defaultBGResource.SetActive(true);
			GameSceneMenuManager.s_instance.bgResourcesPath = GameSceneConstants.SCENE_PATH_BGRESOURCES;
			GameSceneMenuManager.s_instance.bgResourcesAnimationHash = GameSceneConstants.GetBGResourcesAnimationHash;
		}
		else
		{
			this.defaultBGResource.SetActive(true);
			GameSceneMenuManager.s_instance.bgResourcesPath = GameSceneConstants.SCENE_PATH_BGRESOURCES;
			GameSceneMenuManager.s_instance.bgResourcesAnimationHash = GameSceneConstants.GetBGResourcesAnimationHash;
		}
	}
}
