/// <summary>
/// Holds csrftoken and sessionid as two public string fields.
/// </summary>
public class UserTokenModel
{
	public string csrftoken;
	public string sessionid;
}
