/// <summary>
/// Drives the marker that travels along a hold note while it is held. PlayHoldEffect tweens the
/// marker from the anchor's element1 to the tail's lane over the time left until the tail arrives.
/// On success it also starts the hold clap, and it shows the flare, ring and particles. When the
/// tween ends, the marker hides the effect, stops the clap and lets HoldEffectTouchController judge
/// the end, as auto-perfect or as arrival, before clearing touch state and the collider.
/// </summary>
public class HoldEffectNoteController : UnityEngine.MonoBehaviour {
	[UnityEngine.SerializeField]
	private UnityEngine.Transform _flareSprite;

	[UnityEngine.SerializeField]
	private UnityEngine.Transform _ringSprite;

	[UnityEngine.SerializeField]
	private UnityEngine.ParticleSystem _particle;

	private TweenPosition _tweenPos;
	private HoldAnchorController _holdAnchorController;
	
	public HoldAnchorController holdAnchorController {
		get { return _holdAnchorController; }
		set { _holdAnchorController = value; }
	}

	public void SetUp(NoteVariables data) {
		// Rotates the flare to the lane's angle from noteRotations.
		this._flareSprite.transform.localEulerAngles = GameSceneConstants.noteRotations[data.guidPositionNum];
		 this.GetComponent<HoldEffectTouchController>().SetUp(data);
		 // The parameterless SetUp caches this controller and clears the miss flag.
		 this.GetComponent<HoldEffectTouchController>().SetUp();
		this.GetComponent<UnityEngine.BoxCollider>().enabled = true;
	}

	public void PlayHoldEffect(float tapTime, bool isSuccess) {
		 UnityEngine.Vector3 startPos = _holdAnchorController.element1.localPosition;
		 UnityEngine.Vector3 endPos = GameSceneConstants.notePositions[_holdAnchorController.GetElement2NoteVariable().guidPositionNum];
		 // Example: a tail due at 3.0 s plus a 0.5 s delay, tapped at 2.0 s, gives a 1.5 s tween,
		 // so the marker reaches the tail as it arrives.
		 float distanceTime = _holdAnchorController.GetElement2NoteVariable().noteArriveTime + GameSceneConstants.startMusicDelayTime - tapTime;

		// The tween is wired once, and later reuse only resets and replays it.
		if (_tweenPos == null) {
			_tweenPos = this.GetComponent<TweenPosition>();
			_tweenPos.ignoreTimeScale = false;
			EventDelegate.Set(_tweenPos.onFinished, OnFinishedTween);
		}
		_tweenPos.ResetToBeginning();
		_tweenPos.from = new UnityEngine.Vector3(startPos.x, startPos.y, 0);
		_tweenPos.to = new UnityEngine.Vector3(endPos.x, endPos.y, 0);

		_tweenPos.duration = distanceTime;
		_tweenPos.PlayForward();

		if (isSuccess) {
			_holdAnchorController.PlayClap();
		}
			
		ActiveEffect(true);
	}

	void ActiveEffect(bool isPlay) {
		this.gameObject.SetActive(isPlay);
		_flareSprite.gameObject.SetActive(isPlay);
		_ringSprite.gameObject.SetActive(isPlay);
		UnityEngine.ParticleSystem.EmissionModule emitter = _particle.emission;
		// Particle emission is switched only at the high effect setting.
		if (DataManager.effectType == DataManager.EffectType.HIGH) {
			emitter.enabled = isPlay;
		}
	}

	public void OnFinishedTween() {
		_tweenPos.enabled = false;
		MusicPlayer.Instance.StopClapHold(_holdAnchorController.name);
		ActiveEffect(false);

		if (AutoPerfectSwitcher.s_isAutoPerfect) {
			this.GetComponent<HoldEffectTouchController>().AutoPerfectAction();
		} else {
			this.GetComponent<HoldEffectTouchController>().NoteArriveAction();
		}

		TearDown();
	}

	public void TearDown() {
		this.GetComponent<BaseNoteTouchController>().TearDown();
		this.GetComponent<UnityEngine.BoxCollider>().enabled = false;
	}

	public void ActiveFalseRingAndParticleEffect() {
		_ringSprite.gameObject.SetActive(false);
		UnityEngine.ParticleSystem.EmissionModule emitter = _particle.emission;
		if (DataManager.effectType == DataManager.EffectType.HIGH) {
			emitter.enabled = false;
		}
	}
}
