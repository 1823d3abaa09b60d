/*
 * Holds inspector-assigned references to a title and left and right arrow views, exposed through
 * plain get/set properties; Awake and Start have empty bodies.
 */
using CLViews;
using UnityEngine;

public class STCLTitleContainerView : CLUIComponentView {

	[SerializeField] CLTextView _title;
	[SerializeField] CLImageView _rightArrow;
	[SerializeField] CLImageView _leftArrow;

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

	// Use this for initialization
	void Awake () {
	
	}
	
	void Start () {
	
	}
}
