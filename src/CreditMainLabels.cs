/*
 * Shows the illustrator labels on start when the saved credit-show flag is true, which is its
 * default; when the flag is false, their active state stays as the scene set it.
 */
using UnityEngine;

public class CreditMainLabels : MonoBehaviour
{
    #region UnityInspector
    [SerializeField]
    private GameObject illustratorLabels;
    #endregion

    void Start()
    {
        bool isCreditShowFlag = PlayerPrefsUtils.GetBool(NetworkConstants.CREDIT_SHOW_FLAG, true);
        if (isCreditShowFlag)
        {
            illustratorLabels.SetActive(true);
        }
    }
}
