/*
 * Base class for one mission tab page: it holds the tab value, the row container and row prefab,
 * the scene controller and the empty-list label, and OnDisplay passes its tab to the scene
 * controller's OnTabChanged.
 */
using UnityEngine;
using CLViews;

public class STBaseMissionTabMenuView : MonoBehaviour
{
    [SerializeField]
    protected MissionCategoryTab _tab;

    [SerializeField]
    protected GameObject _parent;

    [SerializeField]
    protected GameObject _missionItemPrefab;

    [SerializeField]
    protected STMissionSceneController _sceneController;

    [SerializeField]
    protected CLTextView _emptyMessageLabel;

    public MissionCategoryTab tab
    {
        get
        {
            return _tab;
        }
    }

    private void Start ()
    {
    }

    public void OnDisplay ()
    {
        _sceneController.OnTabChanged (_tab);
    }
}
