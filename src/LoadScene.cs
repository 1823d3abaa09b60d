/*
 * Loads the result scene as soon as this object starts; Update does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
	public LoadScene()
	{
	}

	private void Start()
	{
		SceneManager.LoadScene(SceneNameConstants.RESULT_SCENE);
	}

	private void Update()
	{
	}
}
