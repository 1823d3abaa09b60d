/*
 * Switches between a grid of news titles and a single news body panel. TitleView shows the grid
 * and hides the body panel. BodyView hides the grid and copies m_body and m_title into the body
 * labels before showing the panel.
 */
using UnityEngine;

public class InformationItemController : MonoBehaviour {

    [HideInInspector]
    public string m_title;
    [HideInInspector]
    public string m_subTitle;
    [HideInInspector]
    public string m_body;
    [HideInInspector]
    public GameObject newsTitlePanel;
    public GameObject newsBodyPanel;
    public UILabel titleLabel;
    public UILabel subTitleLabel;
    [HideInInspector]
    public UILabel bodyLabel;

    [HideInInspector]
    public UILabel bodyTitleLabel;

    GameObject m_grid;

    /// <summary>
    /// m_grid is only assigned here, so TitleView and BodyView must not be called before Start has
    /// run.
    /// </summary>
    void Start () {
        // gridが親階層のひとつ上にあると想定
        m_grid = transform.parent.gameObject;

        Debug.Log (m_grid.name);
    }

    public void TitleView(){
        m_grid.gameObject.SetActive (true);
        newsBodyPanel.gameObject.SetActive (false);
    }

    public void BodyView(){
        m_grid.gameObject.SetActive (false);
        bodyLabel.text = m_body;
        bodyTitleLabel.text = m_title;

        newsBodyPanel.gameObject.SetActive (true);
    }
}
