/*
 * Plays the round-number combo effect: stores the number in the model, puts the given sprite on
 * the model's number object, then starts the view's animation and particles. RequireComponent
 * keeps the model and view on the same object, where the GetComponent calls look for them.
 */
using UnityEngine;

[RequireComponent(typeof(RoundNumberComboEffectModel))]
[RequireComponent(typeof(RoundNumberComboEffectView))]
public class RoundNumberComboEffectController : MonoBehaviour
{
	public RoundNumberComboEffectController()
	{
	}

	public void PlayRoundNumberComboEffectController(int roundNumber, Sprite numberSprite)
	{
		RoundNumberComboEffectModel component = base.GetComponent<RoundNumberComboEffectModel>();
		component.RoundNumber = roundNumber;
		RoundNumberComboEffectView roundNumberComboEffectView = base.GetComponent<RoundNumberComboEffectView>();
		roundNumberComboEffectView.SetUpGameObject(component, numberSprite);
		roundNumberComboEffectView.PlayfadeOutAnimation();
	}
}
