/*
 * Holds two public string fields, token and user, with no behaviour.
 */
using UnityEngine;

public class LoginUserModel
{
	public string token;
	public string user;
}
