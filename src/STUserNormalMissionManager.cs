/*
 * Keeps the user's normal mission groups by group id in a singleton, added with override, looked
 * up with null for missing ids and removed by id.
 */
using System.Collections.Generic;

public class STUserNormalMissionManager : STModelManager<STUserNormalMissionManager> {
	private Dictionary<int, STUserNormalMissionGroup> _userNormalMissionGroupMap = new Dictionary<int, STUserNormalMissionGroup>();

	public Dictionary<int, STUserNormalMissionGroup> userNormalMissionGroupMap {
		get { return _userNormalMissionGroupMap; }
		set { _userNormalMissionGroupMap = value; }
	}

	public bool RegisterUserNormalMissionGroup(STUserNormalMissionGroup data) {
		// Override means this returns true even when the group id already existed.
		return Register(_userNormalMissionGroupMap, data.groupId, data, true);
	}

	public STUserNormalMissionGroup FindUserNormalMissionGroupById(int groupId) {
		return FindByKey(_userNormalMissionGroupMap, groupId, null);
	}

	public bool RemoveUserNormalMissionGroup(int groupId) {
		// Returns false when the group id is not present.
		return Remove(_userNormalMissionGroupMap, groupId);
	}

}
