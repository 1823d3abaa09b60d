/*
 * Shows one reward entry: an item icon with its count, a received stamp, and a tint plus
 * CanvasGroup interactability that mark whether the reward can be taken. Setup fills all three,
 * and Received later switches the stamp on, either at once or by playing its Show animation.
 */
using UnityEngine;
using UnityEngine.UI;
using CLViews;

[RequireComponent (typeof (CanvasGroup))]
public class STBaseRewardItemView : MonoBehaviour {
    [SerializeField] protected STConsumptionItemCountView _itemView;
    [SerializeField] protected CLImageView _receivedImage;
    
    void Start () {     
    }

    public virtual void Setup(STItem item, int count, bool isReceived, bool canReceived = true ) {
        if( _itemView ) {
            _itemView.Setup( item, count );
        }
        if( _receivedImage ) {
            SetReceived( isReceived );
        }
        // An already received reward is passed as receivable here. It therefore keeps the even
        // (0.5, 0.5, 0.5) tint, and only unreceived rewards that cannot yet be taken get the
        // darker tint.
        SetCanReceived( isReceived ? true : canReceived );
    }

    public void SetReceived(bool isReceived) {
        _receivedImage.gameObject.SetActive(isReceived);
        _receivedImage.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, isReceived ? 1 : 0 );
    }
    
    public void Received(bool animate) {

        if( ! _receivedImage ) {
            return;
        }
        if( ! animate ) {
            SetReceived( true );
            return;
        }
        SimpleAnimation animation = _receivedImage.GetComponent<SimpleAnimation>();
        if( animation == null ) {
            return;
        }
        _receivedImage.gameObject.SetActive(true);
        animation.Play("Show");
    }
    
    public void SetCanReceived(bool canReceive) {
        CanvasGroup group = this.GetComponent<CanvasGroup>();
        group.interactable = canReceive;
        _itemView.itemImage.image.color = new Color(0.5f, canReceive ? 0.5f: 0.15f, canReceive ? 0.5f: 0.3f);
    }
}
