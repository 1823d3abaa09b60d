/*
 * Extends the score container with a particle that is on only for a full-combo or all-perfect
 * score, and off when no score loads.
 */
using UnityEngine;

public class STListUserScoreView : STUserScoreContainerView
{
    [SerializeField]
    private CLUIParticleSystemView _fullComboParticle;

    public override void Setup(int scoreId, string defaultScoreValue = "") {
        base.Setup(scoreId, defaultScoreValue);

        if (_userScore == null) {
            _fullComboParticle.SetEnable(false);
            return;
        }

        // If either reference is unassigned, the particle is left as it was.
        if (_fullComboView && _fullComboParticle) {
            _fullComboParticle.SetEnable(_userScore.isFullCombo || _userScore.isAllperfect);
        }
    }
}
