using UnityEngine;

/// <summary>
/// Friend alert model.
/// </summary>
public class FriendAlertModel
{
	/// <summary>
	/// Display data for the friend popup; FriendAlertPanel.SetUp reads every field, and friendData
	/// must not be null.
	/// </summary>
	private STFriend _friendData;
	private string _title;
	private string _body;
	/// <summary>
	/// The right button is the yes button and the left button is the no button in FriendAlertPanel.
	/// </summary>
	private string _rightButtonString;
	private string _leftButtonString;

	/// <summary>
	/// Gets or sets the friend data.
	/// </summary>
	/// <value>
	/// The friend data.
	/// </value>
	public STFriend friendData { get { return _friendData; } set { _friendData = value; } }

	/// <summary>
	/// Gets or sets the title.
	/// </summary>
	/// <value>
	/// The title.
	/// </value>
	public string title { get { return _title; } set { _title = value; } }

	/// <summary>
	/// Gets or sets the body.
	/// </summary>
	/// <value>
	/// The body.
	/// </value>
	public string body { get { return _body; } set { _body = value; } }

	/// <summary>
	/// Gets or sets the right button string.
	/// </summary>
	/// <value>
	/// The right button string.
	/// </value>
	public string rightButtonString { get { return _rightButtonString; } set { _rightButtonString = value; } }

	/// <summary>
	/// Gets or sets the left button string.
	/// </summary>
	/// <value>
	/// The left button string.
	/// </value>
	public string leftButtonString { get { return _leftButtonString; } set { _leftButtonString = value; } }
}
