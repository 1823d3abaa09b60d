/*
 * Singleton holder of per-user play logs keyed by int id, with no methods of its own.
 */
using System.Collections.Generic;

public class STUserPlayLogManager : STModelManager<STUserPlayLogManager> {
	private Dictionary<int, STUserPlayLog> _userPlayLogMap = new Dictionary<int, STUserPlayLog>();

	public Dictionary<int, STUserPlayLog> userPlayLogMap {
		get { return _userPlayLogMap; }
	}
}
