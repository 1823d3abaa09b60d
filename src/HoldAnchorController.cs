/// <summary>
/// Connects the two ends of a hold note with a line. element1 and element2 are the transforms of
/// the current head and tail, and LateUpdate redraws the line between them each frame unless the
/// game is paused or either end is unset. The class colors the line for the normal, ending and
/// missed states and reads note data for either end. On destruction it returns both ends and itself
/// to the note pool and stops the hold clap sound, which is keyed by this object's name.
/// </summary>
public class HoldAnchorController : UnityEngine.MonoBehaviour {
    #region variable
    UnityEngine.LineRenderer _lineRenderer;

    NoteVariables _noteVariables;
    UnityEngine.Transform _element1;
    UnityEngine.Transform _element2;

    UnityEngine.Vector2 _flowSpeed = new UnityEngine.Vector2(3f / 100, 0);

    readonly UnityEngine.Color _white = new UnityEngine.Color(1f, 1f, 1f, 1f);
    readonly UnityEngine.Color _alphaColor = new UnityEngine.Color(1f, 1f, 1f, 0f);
    readonly UnityEngine.Color _missNoteColor = new UnityEngine.Color(1f, 1f, 1f, 0.4f);
    readonly UnityEngine.Color _missLineRendererColor = new UnityEngine.Color(1f, 1f, 1f, 0.2f);

    bool _isMiss = false;
    #endregion

    #region encapsulation
    public UnityEngine.LineRenderer lineRenderer {
        get {
            if (_lineRenderer == null) {
                _lineRenderer = this.GetComponent<UnityEngine.LineRenderer>();
            }
            return _lineRenderer;
        }
    }

    public NoteVariables noteVariables {
        get { return _noteVariables; }
    }

    public UnityEngine.Transform element1 {
        get { return _element1; }
        set { _element1 = value; }
    }

    public UnityEngine.Transform element2 {
        get { return _element2; }
        set { _element2 = value; }
    }
    #endregion

    public void SetUp(NoteVariables data) {
        this._noteVariables = data;
        this.transform.localPosition = GameSceneConstants.noteCenterPos;
        this.gameObject.SetActive(true);
        enabled = true;
    }

    public void EnableLineRenderer() {
        // The line fades from opaque at element1 to transparent at element2.
        lineRenderer.SetColors(_white, _alphaColor);
        lineRenderer.enabled = true;
    }

    public void DisableLineRenderer() {
        lineRenderer.enabled = false;
    }

    public void SetEndColor() {
        if (!_isMiss) {
            lineRenderer.SetColors(_white, _white);
        } else {
            lineRenderer.SetColors(_missLineRendererColor, _missLineRendererColor);
        }
    }

    public void ChangeMissColor() {
        _isMiss = true;
        // When the tail is a note rather than an anchor, its child sprite is dimmed too and the
        // line fades out toward it. An anchor tail gets a uniformly dim line instead.
        if (element2.tag != "HoldAnchor") {
            element2.GetChild(0).GetComponent<UnityEngine.SpriteRenderer>().color = _missNoteColor;
            lineRenderer.SetColors(_missLineRendererColor, _alphaColor);
        }
        else {
            lineRenderer.SetColors(_missLineRendererColor, _missLineRendererColor);
        }
    }

    public NoteVariables GetElement1NoteVariable() {
        return element1.GetComponent<HoldNoteController>().m_noteVariables;
    }

    public NoteVariables GetElement2NoteVariable() {
        // An anchor tail stands for this anchor's own note data, which was passed in SetUp.
        if (element2.tag == "HoldAnchor") {
            return this.noteVariables;
        } else {
            return element2.GetComponent<HoldNoteController>().m_noteVariables;
        }
    }

    void LateUpdate() {
        if (GameSceneConstants.isDisplayedPauseContainer) {
            return;
        }
        if (_element1 == null || _element2 == null) {
            return;
        }
        lineRenderer.SetPosition(0, this.element1.transform.position);
        lineRenderer.SetPosition(1, this.element2.transform.position);
    }

    public void DestroyGameObject() {
        NoteCreator.ReturnNote(AbstractGameSceneManager.s_instance.rootParent, element1.gameObject);
        NoteCreator.ReturnNote(AbstractGameSceneManager.s_instance.rootParent, element2.gameObject);
        NoteCreator.ReturnNote(AbstractGameSceneManager.s_instance.rootParent, this.gameObject);
        // TearDown stops the clap and resets the miss flag and line, so a pooled anchor starts
        // clean when it is reused.
        TearDown();
    }

    void TearDown() {
        StopClap();
        this.gameObject.SetActive(false);
        _isMiss = false;
        lineRenderer.enabled = false;
        enabled = false;
    }

    public void PlayClap() {
        // The sound is keyed by this object's name, so StopClap and
        // HoldEffectNoteController.OnFinishedTween stop the same clip.
        MusicPlayer.Instance.PlayClapHold(AbstractGameSceneManager.s_instance.gameSceneSeModel.HOLD_TAP, DataManager.ClapSoundVolume * 1.5f, this.gameObject.name);
    }

    public void StopClap() {
        MusicPlayer.Instance.StopClapHold(this.gameObject.name);
    }
}
