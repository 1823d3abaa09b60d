/// <summary>
/// Localization keys of the shared dialogs (STDialogHelper). They are consts because they serve
/// as default parameter values.
/// </summary>
public class LOCALIZATION_CONSTANT
{
	public const string LOCALIZATION_CANCEL = "LOCALIZATION_CANCEL";
	public const string LOCALIZATION_RETRY = "LOCALIZATION_RETRY";
	public const string LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE = "LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE";
	public const string LOCALAZATION_CONNECTION_ERROR = "LOCALAZATION_CONNECTION_ERROR";
	public const string LOCALIZATION_MOVE_TO_START_SCENE = "LOCALIZATION_MOVE_TO_START_SCENE";
	public const string LOCALIZATION_RESTART_GAME_ON_DATE_CHAGE = "LOCALIZATION_RESTART_GAME_ON_DATE_CHAGE";
}
