using UnityEngine;

/// <summary>
/// Login player data model.
/// </summary>
public class LoginPlayerDataModel
{
	/// <summary>
	/// Plain data holder with public fields for the login token and user.
	/// </summary>
	public string token;
	public string user;
}
