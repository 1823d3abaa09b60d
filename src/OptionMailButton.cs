/*
 * Component with a mail-button click callback whose body does nothing.
 */
using UnityEngine;

public class OptionMailButton : MonoBehaviour
{
	public void OnClickMailButtonCallBack()
	{
	}
}
