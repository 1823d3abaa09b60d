/*
 * Asset holding one guide's title, page sprites and messages, plus the PlayerPrefs key that
 * records whether the guide was seen.
 */
using UnityEngine;

[CreateAssetMenu]
public class STSystemGuide : ScriptableObject {
	[SerializeField] private string _title;
	[SerializeField] private Sprite[] _sprites;
	[SerializeField] private string[] _messages;
	[SerializeField] private string _key;

	public string title {
		get {
			return _title;
		}
	}

	public Sprite[] sprites {
		get {
			return _sprites;
		}
		set {
			_sprites = value;
		}
	}

	public string[] messages {
		get {
			return _messages;
		}
		set {
			_messages = value;
		}
	}

	public string key {
		get {
			return _key;
		}
	}

	public bool isShown {
		get {
			// Reads the int stored under _key, which is 0 when nothing was ever saved.
			return DataUtility.ConvertIntToBool(PlayerPrefs.GetInt(_key, 0));
		}
	}

	public void SaveToShown() {
		// An empty key logs an error and stores nothing, here and in ResetShown.
		if (string.IsNullOrEmpty(_key)) {
			Debug.LogError("[STSystemGuide Error] key is empty.");
			return;
		}
		PlayerPrefs.SetInt(_key, 1);
	}

	public void ResetShown() {
		if (string.IsNullOrEmpty(_key)) {
			Debug.LogError("[STSystemGuide Error] key is empty.");
			return;
		}
		PlayerPrefs.SetInt(_key, 0);
	}
}
