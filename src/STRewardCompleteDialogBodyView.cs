/*
 * Body of a reward-complete dialog whose Setup passes the received item model to its item view.
 */
using UnityEngine;
using CLViews;

public class STRewardCompleteDialogBodyView : MonoBehaviour
{
    [SerializeField]
    private STSuperItemView _itemView;
    [SerializeField]
    private CLTextView _itemNameLabel;
    [SerializeField]
    private CLTextView _itemNumLabel;

    // Use this for initialization
    void Start()
    {
    }

    public void Setup(STSuperItem itemModel, int itemNum)
    {
        // The path appends the item id after "img0", so id 5 gives common_item_img05_small.
        Sprite sprite = Resources.Load<Sprite>("UI/Common/Sprites/items/common_item_img0" + itemModel.id + "_small");

        _itemView.Setup(itemModel);
    }
}
