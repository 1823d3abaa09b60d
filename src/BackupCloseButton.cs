/*
 * Button handler that closes its panel through the inherited close callback.
 */
using UnityEngine;

public class BackupCloseButton : ClosePanelButton
{
	public BackupCloseButton()
	{
	}

	public void OnClickBackupCloseButtonCallBack()
	{
		this.OnClickCloseButtonCallBack();
	}
}
