/*
 * Singleton that holds references to a character image and a name label. Only Awake has code: it
 * destroys any instance other than the registered singleton.
 */
using CLViews;
using UnityEngine;

public class STCharacterContentController: SingletonMonoBehaviour<STCharacterContentController> {

    [SerializeField]
	GameObject _characterImage;
    [SerializeField]
    GameObject _characterNameLabel;
	// Use this for initialization
	public void Awake()
	{
		if(this != SingletonMonoBehaviour<STCharacterContentController>.Instance)
		{
			Destroy(this);	
			return;
		}
	}
	void Start () {
	    	
	}
	
	public void UpdateCharacterInfo(STCharacter model) {

	}
}
