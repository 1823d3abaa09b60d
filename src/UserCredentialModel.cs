/// <summary>
/// Holds a username and a password as two public string fields.
/// </summary>
public class UserCredentialModel
{
	public string username;
	public string password;
}
