/// <summary>
/// Look of a dialog button; CLDialogView picks the button prefab by it.
/// </summary>
public enum CLDialogButtonType
{
	NORMAL,
	POSITIVE,
	NEGATIVE,
}
