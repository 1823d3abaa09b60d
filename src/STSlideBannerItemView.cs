/*
 * One banner page. Setup stores the item and starts downloading its image URL, and the loaded
 * texture then replaces the image with a white tint. The item's callback type is read back on
 * click.
 */
using System.Collections;
using CLViews;
using UnityEngine;
using UnityEngine.UI;

public class STSlideBannerItemView : MonoBehaviour
{
	public void Setup(STBannerItem item)
	{
		this._item = item;
		base.StartCoroutine(this.LoadImage());
	}

	private IEnumerator LoadImage()
	{
		WWW www = new WWW(this._item.url);
		yield return www;
		this._image.rawImage.color = Color.white;
		this._image.SetTexture(www.textureNonReadable);
	}

	public STBannerItem.CallBackType GetCallBackType()
	{
		return this._item.callBackType;
	}

	[SerializeField]
	private CLRawImageView _image;

	private STBannerItem _item;
}
