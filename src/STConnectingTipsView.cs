/*
 * Cycles the connecting-screen tips through three parallel serialized arrays of sprites, titles
 * and bodies. Every index is the running counter modulo the sprite count. Init shows a random
 * starting tip. ChangeTips picks one of two animator states by counter parity and loads the next
 * sprite into the matching image. OnChange swaps the text and advances the counter; apart from
 * Init, it is the only place the counter moves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CLViews;

public class STConnectingTipsView : MonoBehaviour
{
	[SerializeField]
	CLImageView _tipsImage1;

	[SerializeField]
	CLImageView _tipsImage2;

	[SerializeField]
	CLTextView _tipsTitle;

	[SerializeField]
	CLTextView _tipsBody;

	[SerializeField]
	Sprite[] _tipsSpritArray;
	[SerializeField]
	string[] _tipsTitleArray;
	[SerializeField]
	string[] _tipsBodyArray;

	int _tipsCount;

	bool _isChanging = false;

	int _changeCount = 1;

	// Use this for initialization
	void Start ()
	{
		Init();
	}

	void Init()
	{
		// The sprite count is the modulus for all three arrays, so the title and body arrays need
		// at least as many entries. An empty sprite array makes every `%` below divide by zero.
		_tipsCount = _tipsSpritArray.Length;

		// The upper bound is exclusive for ints. With 4 sprites and a roll of 2, the counter
		// becomes 3, index 3 is shown, and the counter is then left at 4.
		_changeCount += Random.Range(0, _tipsCount);

		_tipsImage1.SetSprite(_tipsSpritArray[_changeCount % _tipsCount]);

		_tipsTitle.SetText(_tipsTitleArray[_changeCount % _tipsCount]);
		_tipsBody.SetText(_tipsBodyArray[_changeCount % _tipsCount]);

		_changeCount++;
	}

	public void ChangeTips()
	{
		if (_isChanging == true)
		{
			return;
		}

		// Parity decides which image receives the new sprite. An even counter loads _tipsImage2
		// under ChangeTips1, and an odd counter loads _tipsImage1 under ChangeTips2.
		if (_changeCount % 2 == 0)
		{
			GetComponent<Animator>().Play("ChangeTips1", 0, 0f);
			_tipsImage2.SetSprite(_tipsSpritArray[_changeCount % _tipsCount]);
		}
		else
		{
			GetComponent<Animator>().Play("ChangeTips2", 0, 0f);
			_tipsImage1.SetSprite(_tipsSpritArray[_changeCount % _tipsCount]);
		}

		_isChanging = true;

		// Further calls are ignored until the timer clears the flag 0.5 seconds later.
		StartCoroutine(ChangeTimer());
	}

	IEnumerator ChangeTimer()
	{
		yield return new WaitForSeconds(0.5f);
		_isChanging = false;
	}

	public void OnChange()
	{
		// The text uses the same counter value as the sprite loaded by the preceding ChangeTips.
		// The counter then advances, which flips the parity for the next change.
		_tipsTitle.SetText(_tipsTitleArray[_changeCount % _tipsCount]);
		_tipsBody.SetText(_tipsBodyArray[_changeCount % _tipsCount]);
		_changeCount++;
	}
}
