/*
 * Shared display logic for one mission row. Subclasses call the protected Setup helpers to fill in
 * the name label, the level number and emblem sprite, a progress gauge with a clamped count label,
 * and a sorted row of reward icons built from item-count ids. The scene controller is injected
 * through SetSceneController and kept for the subclasses' button handlers.
 * OnClickRewardRecieveButton is an empty virtual hook that subclasses override. Each reward icon
 * goes through InstantiateRewardIcon, which resolves the item in the item master and adds a prefab
 * copy to the horizontal list.
 */
using CLViews;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class STBaseMissionItemView : MonoBehaviour
{
    [SerializeField]
    private CLTextView _missionNameLabel;

    [SerializeField]
    private CLTextView _missionLevelLabel;

    [SerializeField]
    private CLImageView _missionLevelImage;

    [SerializeField]
    private CLGaugeView _progressGauge;

    [SerializeField]
    private CLTextView _progressLabel;

    [SerializeField]
    protected GameObject _rewardRecieveButton;

    [SerializeField]
    private GameObject _rewardItemPrefab;

    [SerializeField]
    private CLHorizontalListView _rewardList;

    [SerializeField]
    private Image _scrollViewport;

    protected STMissionSceneController _sceneController;

    /// <summary>
    /// Folder under a Resources directory. SetupMissionLevel appends one emblem file name to it and
    /// loads the result with Resources.Load, so the path carries no file extension.
    /// </summary>
    private readonly string MISSION_SPRITES_FILE_PATH    = "UI/STMissionScene/Sprites/";
    private readonly string A_TYPE_EMBLE_FILE_NAME       = "mission_emblem_img01";
    private readonly string B_TYPE_EMBLE_FILE_NAME       = "mission_emblem_img02";
    private readonly string C_TYPE_EMBLE_FILE_NAME       = "mission_emblem_img03";
    private readonly string D_TYPE_EMBLE_FILE_NAME       = "mission_emblem_img04";
    private readonly string E_TYPE_EMBLE_FILE_NAME       = "mission_emblem_img05";
    private readonly string F_TYPE_EMBLE_FILE_NAME       = "mission_emblem_img06";

    private void Start ()
    {
    }

    protected void SetupMissionNameLabel (string name)
    {
        _missionNameLabel.SetText (name);
    }

    protected void SetupMissionLevel (int level)
    {
        _missionLevelLabel.SetText (level.ToString ());

        // Maps the level onto the emblems in a five-step cycle. Level 7 gives 7 % 5 + 1 = 3 and
        // loads img03, and level 5 gives 0 + 1 = 1 and loads img01. A negative level gives zero or
        // a negative remainder, which falls to the default emblem.
        int remainder = level % 5 + 1;
        string path = MISSION_SPRITES_FILE_PATH;
        switch (remainder) {
        case 1:
            path += A_TYPE_EMBLE_FILE_NAME;
            break;
        case 2:
            path += B_TYPE_EMBLE_FILE_NAME;
            break;
        case 3:
            path += C_TYPE_EMBLE_FILE_NAME;
            break;
        case 4:
            path += D_TYPE_EMBLE_FILE_NAME;
            break;
        case 5:
            path += E_TYPE_EMBLE_FILE_NAME;
            break;
        case 6:
            path += F_TYPE_EMBLE_FILE_NAME;
            break;
        default:
            path += A_TYPE_EMBLE_FILE_NAME;
            break;
        }

        // Resources.Load returns null when no sprite exists at the path, and that null is passed
        // straight on to the image view.
        Sprite sprite = Resources.Load<Sprite> (path);

        _missionLevelImage.SetSprite (sprite);
    }

    protected void SetupProgressGauge (long denominator, long numerator)
    {
        // A zero or negative denominator leaves the ratio at 0 instead of dividing by it.
        float value = 0f;

        if (denominator > 0)
        {
            value = (float)numerator / (float)denominator;
        }

        _progressGauge.SetValue (value);
        // The clamp happens after the gauge is set, so only the label is capped. For example, 12
        // of 10 sends 1.2 to the gauge but shows 10/10.
        if (numerator > denominator) {
            numerator = denominator;
        }
        _progressLabel.SetText (numerator.ToString () + "/" + denominator.ToString ());
    }

    protected void SetupRewardItemList (List <int> itemCountIdList)
    {
        // Clears the icons left by an earlier call. Destroy takes effect at the end of the frame,
        // so the old children are still counted until then.
        if (0 < _rewardList.transform.childCount) {
            Debug.Log ("_rewardList has child " + _rewardList.transform.childCount);
            foreach (Transform child in _rewardList.transform) {
                Destroy (child.gameObject);
            }
        }

        // An empty id list leaves the list cleared and the viewport's raycast setting untouched.
        if (itemCountIdList.Count <= 0)
        {
            return;
        }

        // With three or fewer ids the viewport stops catching raycasts. The count is of the ids
        // passed in, before unknown ids are dropped below.
        if ( _scrollViewport != null && itemCountIdList.Count <= 3) {
            _scrollViewport.raycastTarget = false;
        }

        List <STConsumptionItemCount> _items = new List<STConsumptionItemCount> ();

        foreach (int itemCountId in itemCountIdList)
        {
            // Ids missing from the item master are skipped rather than shown.
            STConsumptionItemCount itemCount = STModelManager<STItemMaster>.instance.FindConsumptionItemCountById (itemCountId);

            if (itemCount == null)
            {
                continue;
            }

            _items.Add (itemCount);
        }

        // Orders the icons by ascending item id, whatever the order of the id list.
        _items.Sort ((STConsumptionItemCount a, STConsumptionItemCount b) => a.itemId - b.itemId);

        foreach (STConsumptionItemCount itemCount in _items)
        {
            InstantiateRewardIcon (itemCount.itemId, itemCount.itemCount);
        }
    }

    public void SetSceneController (STMissionSceneController sceneController)
    {
        _sceneController = sceneController;
    }

    public virtual void OnClickRewardRecieveButton ()
    {
    }

    public void RecievedReward ()
    {
        // Destroys the whole row, not just the button.
        Destroy (gameObject);
    }

    public void InstantiateRewardIcon (int itemId, int count)
    {
        // An item id unknown to the item master adds no icon.
        STItem item = STModelManager<STItemMaster>.instance.FindItemById (itemId);

        if (item == null)
        {
            return;
        }

        GameObject instance                  = Instantiate (_rewardItemPrefab);
        STConsumptionItemCountView component = instance.GetComponent <STConsumptionItemCountView> ();

        component.Setup (item, count);

        // The list view takes the new instance as its child. The prefab must carry an
        // STConsumptionItemCountView, or the Setup call above throws.
        _rewardList.AddChild (instance);
    }
}       
