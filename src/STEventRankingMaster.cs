/*
 * Declares a master type with no members beyond those inherited from STModelManager.
 */
using UnityEngine.UI;

public class STEventRankingMaster : STModelManager<STEventRankingMaster> {
}
