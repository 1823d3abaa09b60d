/*
 * Caches four username-keyed lists that are filled from outside: friends, friend ranking entries,
 * apply-for users and apply-from users. It also holds a single search result and the current
 * ranking display mode. Each list has its own Clear and Register method, and Register passes the
 * caller's isOverride through to the shared helper. Username lookups go through FindByKey with a
 * null fallback, while FindFriendByFriendId scans the friend list entry by entry.
 * CheckApplyForUserNum limits friend search by the size of the apply-for list.
 */
using System.Collections.Generic;

public class STFriendManager : STModelManager<STFriendManager>
{
    public enum RankingDisplayType
    {
        RANKING_TOTAL_SCORE,
        RANKING_RATING,
    }

    public STFriendManager()
    {
    }

    public int maxApplyFromCount
    {
        get { return _maxApplyFromCount; }
    }

    /// <summary>
    /// The backing field has no initialiser, so the mode starts as RANKING_TOTAL_SCORE, the enum's
    /// first value.
    /// </summary>
    public RankingDisplayType currentRankingDisplayType
    {
        get { return _currentRankingDisplayType; }
        set { _currentRankingDisplayType = value; }
    }

    // フレンドランキング専用のフレンドリスト
    private readonly Dictionary<string, STFriend> _friendList = new Dictionary<string, STFriend>();
    // ランキング専用のフレンドリスト
    private readonly Dictionary<string, STFriendRanking> _friendRankingList = new Dictionary<string, STFriendRanking>();
    /// <summary>
    /// The list fields are readonly and the Clear methods empty them in place, so a dictionary
    /// obtained from a property stays the live list.
    /// </summary>
    private readonly Dictionary<string, STFriend> _friendApplyForUserList = new Dictionary<string, STFriend>();
    private readonly Dictionary<string, STFriend> _friendApplyFromUserList = new Dictionary<string, STFriend>();

    /// <summary>
    /// Exposed only through maxApplyFromCount; nothing in this class changes it from 50.
    /// </summary>
    private int _maxApplyFromCount = 50;
    //この数以下ならフレンド予備を検索可能
    private readonly int _searchFriendRestrictionApplyForUserNum = 50;
    //現在のランキング表示はトータルスコアかレーティングか把握する
    private RankingDisplayType _currentRankingDisplayType;

    /// <summary>
    /// Holds whatever was last passed to SetFriendSearchData, which may be null.
    /// </summary>
    private STFriend _friendSearchData;

    public Dictionary<string, STFriend> FriendList
    {
        get
        {
            return _friendList;
        }
    }
    public Dictionary<string, STFriendRanking> FriendRankingList
    {
        get
        {
            return _friendRankingList;
        }
    }
    public Dictionary<string, STFriend> FriendApplyForUserList
    {
        get
        {
            return _friendApplyForUserList;
        }
    }
    public Dictionary<string, STFriend> FriendApplyFromUserList
    {
        get
        {
            return _friendApplyFromUserList;
        }
    }
    public STFriend FriendSearchData
    {
        get
        {
            return _friendSearchData;
        }
    }
    public void SetFriendSearchData(STFriend friendSearchData)
    {
        _friendSearchData = friendSearchData;
    }
    #region ClearList
    public void ClearFriendList()
    {
        _friendList.Clear();
    }
    public void ClearFriendRankingList()
    {
        _friendRankingList.Clear();
    }
    public void ClearFriendApplyForUserList()
    {
        _friendApplyForUserList.Clear();
    }

    public void ClearFriendApplyFromUserList()
    {
        _friendApplyFromUserList.Clear();
    }
    #endregion

    #region Register
    /// <summary>
    /// Every list is keyed by username, so a second entry with the same username is handled by
    /// Register according to isOverride.
    /// </summary>
    public bool RegisterFriend(STFriend friend, bool isOverride)
    {
        return Register(_friendList, friend.username, friend, isOverride);
    }

    public bool RegisterFriendRanking(STFriendRanking friend, bool isOverride)
    {
        return Register(_friendRankingList, friend.username, friend, isOverride);
    }

    public bool RegisterFriendApplyForUser(STFriend friendApplyForUser, bool isOverride)
    {
        return Register(_friendApplyForUserList, friendApplyForUser.username, friendApplyForUser, isOverride);
    }

    public bool RegisterFriendApplyFromUser(STFriend friendApplyFromUser, bool isOverride)
    {
        return Register(_friendApplyFromUserList, friendApplyFromUser.username, friendApplyFromUser, isOverride);
    }
    #endregion

    #region Find
    public STFriend FindFriendByFriendName(string username)
    {
        return FindByKey(_friendList, username, null);
    }

    /// <summary>
    /// The friend list is keyed by username, so finding by friendId walks its values and returns
    /// the first match in dictionary order, or null if none matches.
    /// </summary>
    public STFriend FindFriendByFriendId(int friendId)
    {
        foreach (KeyValuePair<string, STFriend> kvp in _friendList)
        {
            if (kvp.Value.friendId == friendId)
            {
                return kvp.Value;
            }
        }
        return null;
    }

    public int GetFriendNum()
    {
        return _friendList.Count;
    }

    public STFriend FindFriendRankingByID(string username)
    {
        return FindByKey(_friendRankingList, username, null);
    }

    public STFriend FindFriendApplyForUserById(string username)
    {
        return FindByKey(_friendApplyForUserList, username, null);
    }

    public int GetFriendApplyForNum()
    {
        return _friendApplyForUserList.Count;
    }

    public STFriend FindFriendApplyFromUserById(string username)
    {
        return FindByKey(_friendApplyFromUserList, username, null);
    }
    #endregion

    /// <summary>
    /// Returns false once the apply-for list reaches the limit: with the limit of 50, 49 entries
    /// still allow search and 50 block it.
    /// </summary>
    public bool CheckApplyForUserNum()
    {
        if (GetFriendApplyForNum() >= _searchFriendRestrictionApplyForUserNum)
        {
            return false;
        }
        return true;
    }
}
