/*
 * Shows the combo effect: the Animator is fetched on first play, then enabled and replayed with
 * Play(0), and both side particle systems fire. The number object must carry a SpriteRenderer for
 * SetUpGameObject to work.
 */
using UnityEngine;

public class RoundNumberComboEffectView : MonoBehaviour
{
	private Animator _anim;

	[SerializeField]
	private ParticleSystem _particleRight;

	[SerializeField]
	private ParticleSystem _particleLeft;

	public RoundNumberComboEffectView()
	{
	}

	public void PlayfadeOutAnimation()
	{
		if (this._anim == null)
		{
			this._anim = base.GetComponent<Animator>();
		}
		this._anim.enabled = true;
		this._anim.Play(0);
		this._particleRight.Play();
		this._particleLeft.Play();
	}

	public void SetUpGameObject(RoundNumberComboEffectModel model, Sprite numberSprite)
	{
		model.m_numberSpriteGameobject.GetComponent<SpriteRenderer>().sprite = numberSprite;
	}
}
