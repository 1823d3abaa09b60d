/*
 * Builds the login-bonus list with one item view for each login reward in the master. Rewards up
 * to the player's login count are marked as received, and the one whose day equals that count is
 * kept as the current reward. When Setup asks for animation, that item is first shown as not
 * received. Start then claims the reward from the server, and on success a coroutine marks the
 * item received. Setup has to run before Start, or _playAnimation is still false and nothing is
 * claimed.
 */
using System;
using System.Collections;
using BestHTTP;
using CLViews;
using LitJson;
using UnityEngine;

public class STLoginBounusPanelView : MonoBehaviour
{
	public void Setup(bool isAnimate)
	{
		// With no login rewards in the master nothing is built and the labels are left as they
		// are.
		if (STModelManager<STRewardMaster>.instance.loginRewardMap.Count == 0)
		{
			return;
		}
		int rewardLoginCount = STModelManager<STUserRewardManager>.instance.rewardLoginCount;
		if (this._loginCountText)
		{
			this._loginCountText.SetText("LOCALIZATION_DAY_AT", new object[]
			{
				rewardLoginCount.ToString()
			});
		}
		this._noRewardText.gameObject.SetActive(false);
		foreach (STSuperReward reward in STModelManager<STRewardMaster>.instance.loginRewardMap.Values)
		{
			STLoginReward model = (STLoginReward)reward;
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this._rewardItemViewPrefab);
			STLoginRewardItemView component = gameObject.GetComponent<STLoginRewardItemView>();
			// Example: a login count of 3 marks days 1 to 3 as received and makes day 3 the
			// current reward.
			bool isReceived = rewardLoginCount >= model.day;
			component.Setup(model, isReceived);
			gameObject.transform.SetParent(this._itemViewParent.transform, false);
			if (rewardLoginCount == model.day)
			{
				this._currentReward = component;
			}
		}
		this._playAnimation = isAnimate;
		if (this._playAnimation && this._currentReward)
		{
			this._currentReward.SetReceived(false);
		}
	}

	private void Start()
	{
		if (this._playAnimation)
		{
			this.PlayReceiveAnimation();
		}
	}

	private void PlayReceiveAnimation()
	{
		Debug.Log("[LOGIN REWARD TEST] PlayReceiveAnimation");
		// Today's reward is received from the server first; it shows as received once that answers.
		HttpRequestCreator.ReceiveLoginRewardRequest(false, this.OnReceiveLoginRewardSuccess, this.OnReceiveLoginRewardError).send();
	}

	private void OnReceiveLoginRewardSuccess(JsonData jd)
	{
		// Any status other than "RE200", including a missing field, shows the connection-error
		// dialog and skips the animation.
		if (STJsonHelper.getString(jd, "receive_reward_status", string.Empty) != "RE200")
		{
			CLHttpRequest.OnRequestFailed("LOCALIZATION_CONNECT_ERROR_DIALOG_TITLE", "LOCALAZATION_CONNECTION_ERROR");
			return;
		}
		base.StartCoroutine(this.ReceiveAnimation());
	}

	private void OnReceiveLoginRewardError(HTTPRequest request, HTTPResponse response)
	{
	}

	private IEnumerator ReceiveAnimation()
	{
		// No reward day matched the login count, so there is no item to animate.
		if (this._currentReward == null)
		{
			yield break;
		}
		// The 0.3-second delay comes before the received state is shown.
		yield return new WaitForSeconds(0.3f);
		Debug.Log("[LOGIN REWARD TEST] ReceiveAnimation");
		this._currentReward.Received(true);
	}

	[SerializeField]
	private CLTextView _loginCountText;

	[SerializeField]
	private GameObject _itemViewParent;

	[SerializeField]
	private GameObject _rewardItemViewPrefab;

	[SerializeField]
	private CLTextView _noRewardText;

	private STLoginRewardItemView _currentReward;

	private bool _playAnimation;
}
