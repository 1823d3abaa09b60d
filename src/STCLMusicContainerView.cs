/*
 * Holds references to six inspector-assigned views: a title, left and right arrows, a date, a
 * music name and a difficulty. They are exposed through plain get/set properties, with no other
 * logic.
 */
using CLViews;
using UnityEngine;

public class STCLMusicContainerView : CLUIComponentView {

	[SerializeField] CLTextView _title;
	[SerializeField] CLImageView _rightArrow;
	[SerializeField] CLImageView _leftArrow;
	[SerializeField] CLTextView _dateText;
	[SerializeField] CLTextView _musicNameText;
	[SerializeField] CLTextView _difficultyText;

	/// <summary>
	/// Setters swap which view is referenced; they do not change any displayed text.
	/// </summary>
	public CLTextView title 
	{
		get 
		{
			return _title;
		}
		set 
		{
			_title = value;
		}
	}

	public CLImageView rightArrow 
	{
		get 
		{
			return _rightArrow;
		}
		set
		{
			_rightArrow = value;
		}
	}

	public CLImageView leftArrow 
	{
		get 
		{
			return _leftArrow;
		}
		set 
		{
			_leftArrow = value;
		}
	}

	public CLTextView dateText 
	{
		get 
		{
			return _dateText;
		}
		set 
		{
			_dateText = value;
		}
	}

	public CLTextView musicNameText 
	{
		get 
		{
			return _musicNameText;
		}
		set 
		{
			_musicNameText = value;
		}
	}

	public CLTextView difficultyText 
	{
		get 
		{
			return _difficultyText;
		}
		set 
		{
			_difficultyText = value;
		}
	}
}
