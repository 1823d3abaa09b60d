/// <summary>
/// Status codes that the ST server sends in its answers' status fields (mission API).
/// </summary>
public class STNetworkConstants
{
	public const string STATUS_MI200 = "MI200";
	public const string STATUS_MI400 = "MI400";
	public const string STATUS_MI401 = "MI401";
	public const string STATUS_MI402 = "MI402";
	public const string STATUS_MI403 = "MI403";
}
