/*
 * Feeds hand-written JSON to NetworkDataParser's static parse methods and checks the process-wide
 * managers and masters they fill: friends, missions, mails, rewards, home badges, daily challenges
 * and event ranking. Json turns single-quoted text into LitJson data, and Friend builds one friend
 * row that several list tests reuse. Most tests clear or re-create the manager they assert on
 * first, since earlier tests' entries would otherwise remain. Several then parse a second,
 * incomplete answer to show what is kept or left untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using Xunit;

// Needs in the build: NetworkDataParser and the models/managers it fills (STFriendManager, STFriend(Ranking), STPlayer,
// STUserDailyMissionManager, STUserNormalMissionManager, STUserMission, MissionTypes, STMailManager, STMail, STItemKind,
// STUserRewardManager, STUserPlayReward, STUserVideoReward, STRewardMaster, STVideoReward, STChallengeManager,
// DailyChallengeModel, DailyChallengeResultListModel, DailyChallengeResultModel, STJsonHelper, DataUtility) and
// the engine stand-in's JsonUtility.
// The managers are process-wide singletons, so the tests sit in the non-parallel collection and clear what they use.
[Collection("PersistentDataPath")]
public class NetworkDataParserTests
{
	/// <summary>
	/// Every ' becomes ", so test JSON needs no escaping; for that reason no value in these strings
	/// can hold a real apostrophe.
	/// </summary>
	static JsonData Json(string text) => JsonMapper.ToObject(text.Replace('\'', '"'));

	/// <summary>
	/// One row with every field a friend carries; `extra` is inserted before the closing brace and
	/// must begin with its own comma, as the ranking test's ranking and user_flag do.
	/// </summary>
	static string Friend(int id, string name, string extra = "") =>
		"{'friend_id':" + id + ",'username':'" + name + "','nickname':'N" + name + "','rank':3,'total_score':1234567,'is_favorite':true," +
		"'last_login':'2026-12-01 08:30:00','honorary_id':2,'icon_id':5,'rating':1500" + extra + "}";

	// ---- friends ----

	[Fact]
	public void FriendListIsKeyedByUsernameAndBringsTheFriendLimit()
	{
		var friends = STModelManager<STFriendManager>.instance;
		friends.ClearFriendList();
		// Reset to 0 so the 25 asserted later can only come from friend_max_count.
		STPlayer.instance.maxFriendCount = 0;

		// Rows with ids 7 and 9; the list is keyed by username, so the lookups by id 9 and by "u9"
		// must return the same object.
		NetworkDataParser.ParseFriendListData(Json("{'friend_apply_status':'FR200','friend_list':[" + Friend(7, "u7") + "," + Friend(9, "u9") +
			"],'friend_count':2,'friend_max_count':25}"));

		Assert.Equal(2, friends.FriendList.Count);
		STFriend f = friends.FindFriendByFriendId(9);
		Assert.Same(f, friends.FindFriendByFriendName("u9"));
		Assert.Equal("Nu9", f.nickname);
		// total_score is read into a long.
		Assert.Equal(1234567L, f.totalScore);
		Assert.True(f.isFavorite);
		Assert.Equal(new DateTime(2026, 12, 1, 8, 30, 0), f.lastLogin);
		Assert.Equal(5, f.iconId);
		Assert.Equal(2, f.honoraryId);
		Assert.Equal(25, STPlayer.instance.maxFriendCount);

		// An answer without the limit keeps the one known; an empty list registers nothing.
		friends.ClearFriendList();
		// This answer has neither friend_max_count nor any rows.
		NetworkDataParser.ParseFriendListData(Json("{'friend_list':[]}"));
		Assert.Empty(friends.FriendList);
		Assert.Equal(25, STPlayer.instance.maxFriendCount);
	}

	[Fact]
	public void ApplicationListsGoToTheirOwnListsAndTheSentOnesBringTheirLimit()
	{
		var friends = STModelManager<STFriendManager>.instance;
		friends.ClearFriendApplyForUserList();
		friends.ClearFriendApplyFromUserList();

		// The sent list carries its limit in friend_apply_for_max_count, which lands in
		// applyForFriendCount; the received list's answer has no limit.
		NetworkDataParser.ParseFriendApplyForUserListData(Json("{'friend_apply_for_list':[" + Friend(1, "a") + "],'friend_apply_for_max_count':50}"));
		NetworkDataParser.ParseFriendApplyFromUserListData(Json("{'friend_apply_from_list':[" + Friend(2, "b") + "," + Friend(3, "c") + "]}"));

		// Keys are usernames, so "a" rather than id 1.
		Assert.Equal(new[] { "a" }, friends.FriendApplyForUserList.Keys);
		Assert.Equal(50, STPlayer.instance.applyForFriendCount);
		Assert.Equal(2, friends.FriendApplyFromUserList.Count);
		// Looked up by the username "c", giving back friend id 3.
		Assert.Equal(3, friends.FindFriendApplyFromUserById("c").friendId);
	}

	[Fact]
	public void RankingKeepsOrderAndMarksThePlayerAndSearchKeepsTheFoundUser()
	{
		var friends = STModelManager<STFriendManager>.instance;
		friends.ClearFriendRankingList();

		// user_flag is false in one row and 1 in the other, so both a boolean and a number are
		// read as a flag.
		NetworkDataParser.ParseFriendRankingListData(Json("{'ranking_list':[" + Friend(4, "top", ",'ranking':1,'user_flag':false") + "," +
			Friend(8, "me", ",'ranking':2,'user_flag':1") + "],'sort_flag':0}"));

		var me = friends.FriendRankingList["me"];
		Assert.Equal(2, me.ranking);
		Assert.True(me.userFlag);
		Assert.False(friends.FriendRankingList["top"].userFlag);
		// Ranking 1 renders as "1st".
		Assert.Equal("1st", friends.FriendRankingList["top"].GetRankingText());

		// The single user object is stored as FriendSearchData, not added to a list.
		NetworkDataParser.ParseFriendSearchRequest(Json("{'friend_search_status':'FR200','user':" + Friend(11, "found") + "}"));
		Assert.Equal(11, friends.FriendSearchData.friendId);
		Assert.Equal("found", friends.FriendSearchData.username);
	}

	// ---- missions ----

	[Fact]
	public void DailyMissionsParseIntoTheirStatesAndReceivedOnesAreNotKept()
	{
		var daily = STModelManager<STUserDailyMissionManager>.instance;
		daily.ClearUserDailyMission();

		// Four missions, one per state; the fourth is RECIEVED and must not be kept, and empty
		// date strings are allowed.
		NetworkDataParser.ParseUserDailyMissionListData(Json("{'get_mission_status':'MI200','each_day_mission_list':[" +
			"{'mission_id':1,'count_for_clear':1,'status':" + (int)MissionState.NOTHING + ",'start_date_time':'','time_to_complete':''}," +
			"{'mission_id':2,'count_for_clear':3,'status':" + (int)MissionState.EXECUTING + ",'start_date_time':'2026-12-13 09:00:00','time_to_complete':'2026-12-13 10:30:00'}," +
			"{'mission_id':3,'count_for_clear':1,'status':" + (int)MissionState.ENFORCED_COMPLETED + ",'start_date_time':'','time_to_complete':''}," +
			"{'mission_id':4,'count_for_clear':1,'status':" + (int)MissionState.RECIEVED + ",'start_date_time':'','time_to_complete':''}]," +
			"'can_execute_count':7,'shuffle_count':1}"));

		// Keys come in answer order, and id 4 is absent.
		Assert.Equal(new[] { 1, 2, 3 }, new List<int>(daily.userDailyMissionMap.Keys));
		Assert.Equal(MissionState.NOTHING, daily.FindUserDailyMissionById(1).status);
		// An empty start_date_time yields DateTime.MinValue instead of failing.
		Assert.Equal(DateTime.MinValue, daily.FindUserDailyMissionById(1).startDateTime);
		var running = daily.FindUserDailyMissionById(2);
		Assert.Equal(MissionState.EXECUTING, running.status);
		Assert.Equal(3, running.countForClear);
		Assert.Equal(new DateTime(2026, 12, 13, 10, 30, 0), running.timeToComplete);
		Assert.Equal(MissionState.ENFORCED_COMPLETED, daily.FindUserDailyMissionById(3).status);
		Assert.Null(daily.FindUserDailyMissionById(4));
		Assert.Equal(7, daily.canExecuteCount);
		Assert.Equal(1, daily.dailyMissionShuffleCount);

		// A reward answer after ChangeState(RECIEVED) brings the list again: the received one stays away,
		// and the counters not in the answer keep their values.
		daily.ChangeState(3, MissionState.RECIEVED);
		// Only mission 3 is listed, now as RECIEVED, and there are no can_execute_count or
		// shuffle_count fields.
		NetworkDataParser.ParseUserDailyMissionListData(Json("{'mission_id':3,'each_day_mission_list':[" +
			"{'mission_id':3,'count_for_clear':1,'status':" + (int)MissionState.RECIEVED + ",'start_date_time':'','time_to_complete':''}]}"));
		Assert.Null(daily.FindUserDailyMissionById(3));
		Assert.Equal(7, daily.canExecuteCount);
		daily.ClearUserDailyMission();   // the manager lives as long as the test process; a later test's app starts without these
	}

	[Fact]
	public void NormalMissionGroupsCarryTheirProgressSoAClaimableStepShows()
	{
		var normal = STModelManager<STUserNormalMissionManager>.instance;
		// Replaced with a new dictionary rather than cleared, so no group from an earlier test
		// remains.
		normal.userNormalMissionGroupMap = new Dictionary<int, STUserNormalMissionGroup>();

		// Group 1 has 2 steps completed and 1 received, leaving one to claim; group 2 has 0 and 0.
		NetworkDataParser.ParseUserNormalMissionListData(Json("{'permanent_mission_list':[" +
			"{'mission_group_id':1,'clear_count':6,'complete_progress_count':2,'received_progress_count':1}," +
			"{'mission_group_id':2,'clear_count':0,'complete_progress_count':0,'received_progress_count':0}]}"));

		Assert.Equal(2, normal.userNormalMissionGroupMap.Count);
		Assert.True(normal.FindUserNormalMissionGroupById(1).IsCompletedCurrentNormalMission());
		Assert.Equal(6, normal.FindUserNormalMissionGroupById(1).clearCount);
		Assert.False(normal.FindUserNormalMissionGroupById(2).IsCompletedCurrentNormalMission());
	}

	// ---- mails ----

	[Fact]
	public void MailListReplacesBothListsAndABadAnswerLeavesThemAlone()
	{
		var mails = STModelManager<STMailManager>.instance;
		mails.Clear();
		// Mail 99 is present before the parse and gone after it, so the parse replaces the list
		// rather than adding to it.
		mails.AddMail(new STMail(99, DateTime.MaxValue, "old", STItemKind.ICONS, 1));

		// item_kind is sent as the enum's integer value and limit_time as "yyyy-MM-dd HH:mm:ss"
		// text.
		bool ok = NetworkDataParser.ParseMailList(Json("{'mail_list':[" +
			"{'mail_id':5,'title':'Gift','description':'For you','item_kind':" + (int)STItemKind.CONSUMPTION_ITEMS + ",'item_id':3,'limit_time':'2027-01-10 04:00:00'}]," +
			"'received_mail_list':[{'mail_id':2,'title':'Past','description':'','item_kind':" + (int)STItemKind.HONORARY_TITLES + ",'item_id':8,'limit_time':'2026-11-01 04:00:00'}]}"));

		Assert.True(ok);
		STMail mail = Assert.Single(mails.mailList.Values);
		Assert.Equal(5, mail.id);
		Assert.Equal("Gift", mail.title);
		Assert.Equal("For you", mail.description);
		Assert.Equal(STItemKind.CONSUMPTION_ITEMS, mail.itemKind);
		Assert.Equal(3, mail.itemId);
		Assert.Equal(new DateTime(2027, 1, 10, 4, 0, 0), mail.limitTime);
		Assert.Equal(STItemKind.HONORARY_TITLES, Assert.Single(mails.receivedMailList.Values).itemKind);

		// An answer without mail_list returns false, and the list from the previous parse is left
		// as it was.
		Assert.False(NetworkDataParser.ParseMailList(Json("{'status':200}")));
		Assert.Equal(5, Assert.Single(mails.mailList.Values).id);
	}

	// ---- rewards ----

	[Fact]
	public void PlayRewardsReadOneZeroFlagsAndTheDaysPlayCount()
	{
		var rewards = STModelManager<STUserRewardManager>.instance;
		// The master is emptied and given two play rewards, ids 1 and 2, for
		// GetCanReceivePlayRewardCount to compare the play count against.
		STModelManager<STRewardMaster>.instance.InitRewardList();
		STModelManager<STRewardMaster>.instance.RegisterReward(new STPlayReward(1, 1), true);
		STModelManager<STRewardMaster>.instance.RegisterReward(new STPlayReward(2, 5), true);

		// is_received and can_receive arrive as 1 and 0 instead of booleans.
		bool ok = NetworkDataParser.ParseUserPlayRewardData(Json("{'check_reward_status':'RE200','user_play_reward_list':[" +
			"{'play_reward_id':1,'is_received':1,'can_receive':1},{'play_reward_id':2,'is_received':0,'can_receive':1}],'play_count':6}"));

		Assert.True(ok);
		Assert.True(rewards.FindUserPlayRewardById(1).isReceived);
		Assert.False(rewards.FindUserPlayRewardById(2).isReceived);
		Assert.True(rewards.FindUserPlayRewardById(2).canReceive);
		Assert.Equal(6, STPlayer.instance.dailyPlayCount);
		// Only the reached and not yet received one can be claimed.
		Assert.Equal(1, rewards.GetCanReceivePlayRewardCount(STPlayer.instance.dailyPlayCount));

		// RE200 without user_play_reward_list returns false.
		Assert.False(NetworkDataParser.ParseUserPlayRewardData(Json("{'check_reward_status':'RE200'}")));
	}

	[Fact]
	public void VideoRewardTakesItsItemsFromItsMasterReward()
	{
		// Video reward 1 at time 0 gives items 31 and 32; play reward 1 gives 40.
		NetworkDataParser.ParseRewardMasterData(Json("{'each_time_video_reward_table':[{'id':1,'time':0,'item_count_id_list':[31,32]}]," +
			"'play_reward_table':[{'id':1,'count':1,'item_count_id_list':[40]}]}"));
		Assert.Equal(new[] { 40 }, STModelManager<STRewardMaster>.instance.FindPlayReward(1).itemCountIdList);

		// Row 1 uses booleans and row 2 uses 0, so both forms are read; reward 2 has no master
		// row.
		bool ok = NetworkDataParser.ParseUserVideoRewardData(Json("{'check_reward_status':'RE200','user_video_reward_list':[" +
			"{'video_reward_id':1,'is_received':false,'can_receive':true},{'video_reward_id':2,'is_received':0,'can_receive':0}],'watched_count':1}"));

		Assert.True(ok);
		var rewards = STModelManager<STUserRewardManager>.instance;
		STUserVideoReward first = rewards.FindUserVideoRewardById(1);
		Assert.Equal(new[] { 31, 32 }, first.rewardItemIdList);
		Assert.True(first.canReceive);
		Assert.Empty(rewards.FindUserVideoRewardById(2).rewardItemIdList); // no master: nothing to give
		// The hour-0 reward is the current one all day and is not received yet.
		Assert.Same(first, rewards.FindCurrentVideoReward());
		Assert.True(rewards.CanReceiveVideoReward());

		// An object in place of the list, with no check_reward_status, returns false.
		Assert.False(NetworkDataParser.ParseUserVideoRewardData(Json("{'user_video_reward_list':{}}")));
	}

	[Fact]
	public void MissionConditionsResolveFromTheirTableToTheTypedCondition()
	{
		// Each condition row names a kind in condition_type and an id within that kind's own
		// table; rows 11 and 12 both use condition_id 3, resolved in different tables.
		NetworkDataParser.ParseMissionConditionMasterData(Json("{'mission_condition_table':[" +
			"{'id':11,'management_id':11,'condition_type':" + (int)MissionConditionType.VideoReward + ",'condition_id':3}," +
			"{'id':12,'management_id':12,'condition_type':" + (int)MissionConditionType.Score + ",'condition_id':3}]," +
			"'video_reward_mission_condition_table':[{'id':3,'count':4}]," +
			"'score_mission_condition_table':[{'id':3,'is_one_time':true,'required_score_count':1,'required_score':900000}]}"));

		var missions = STModelManager<STMissionMaster>.instance;
		// As the mission row does: its condition row names the kind and the id inside that kind.
		STMissionCondition row = missions.FindMissionConditionById(11);
		// conditionType is stored as an int, so it is cast to the enum before the typed lookup.
		var video = missions.FindMissionCondition((MissionConditionType)row.conditionType, row.conditionId);
		Assert.IsType<STVideoRewardMissionCondition>(video);
		// A video-reward condition's clear count is its table's count, 4; for the score condition
		// below it is required_score, 900000.
		Assert.Equal(4L, video.clearCount);
		STMissionCondition scoreRow = missions.FindMissionConditionById(12);
		Assert.Equal(900000L, missions.FindMissionCondition((MissionConditionType)scoreRow.conditionType, scoreRow.conditionId).clearCount);
	}

	// ---- home badges ----

	[Fact]
	public void HomeBadgesTakeTheCountsAndTheRewardBadgeIsPlayPlusVideo()
	{
		// A bare controller has no badge views, so the loop gives each private CLBadgeView field a
		// view on its own GameObject and keys it by field name for the asserts.
		var badges = new UnityEngine.GameObject("badges").AddComponent<STHomeBadgeController>();
		var views = new Dictionary<string, CLViews.CLBadgeView>();
		foreach (var f in typeof(STHomeBadgeController).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
		{
			if (f.FieldType != typeof(CLViews.CLBadgeView)) continue;
			var view = new UnityEngine.GameObject(f.Name).AddComponent<CLViews.CLBadgeView>();
			f.SetValue(badges, view);
			views[f.Name] = view;
		}

		// The controller is passed in so the parser sets the badge counts on it directly.
		NetworkDataParser.ParseHomeSceneUpdateCount(Json("{'mail_count':2,'mission_count':3,'play_reward_count':1,'video_reward_count':2," +
			"'login_reward_count':0,'news_count':4,'friend_apply_count':1}"), badges);

		Assert.Equal(2, views["_mailBadge"].GetCount());
		Assert.Equal(3, views["_missionBadge"].GetCount());
		Assert.Equal(4, views["_newsBadge"].GetCount());
		Assert.Equal(1, views["_playRewardBadge"].GetCount());
		Assert.Equal(2, views["_videoRewardBadge"].GetCount());
		// The reward badge is play_reward_count plus video_reward_count: 1 + 2 = 3.
		Assert.Equal(3, views["_rewardBadge"].GetCount());
		Assert.False(views["_loginRewardBadge"].gameObject.activeSelf); // no count hides the badge
		// Removes the GameObjects made here from the engine's process-wide state.
		UnityEngine.EngineHost.Reset();
	}

	// ---- daily challenge ----

	[Fact]
	public void DailyChallengeResultsAreKeyedByTheirMissionAndUnreadableOnesLeaveNone()
	{
		var challenge = STModelManager<STChallengeManager>.instance;

		// This parser takes raw JSON text, not JsonData.
		NetworkDataParser.ParseDailyChallengeData("{\"is_played\":true,\"daily_mission_id\":20261213,\"common_score_id\":4,\"datetime\":\"2026-12-13\"}");
		Assert.True(challenge.dailyChallengeData.isPlayed);
		Assert.Equal(20261213, challenge.dailyChallengeData.dailyMissionID);
		Assert.Equal(4, challenge.dailyChallengeData.commonScoreID);

		// Two rows in the same month; a row with score 0 is still stored.
		NetworkDataParser.ParseUserDailyChallengeResultData("{\"calendar_list\":[" +
			"{\"daily_mission_id\":20261212,\"score\":800000,\"ranking\":3,\"common_score_id\":2,\"datetime\":\"2026-12-12\"}," +
			"{\"daily_mission_id\":20261213,\"score\":0,\"ranking\":9,\"common_score_id\":4,\"datetime\":\"2026-12-13\"}]}");
		Assert.Equal(2, challenge.userDailyChallengeResultData.Count);
		DailyChallengeResultModel yesterday = challenge.FindDailyChallengeResultById(20261212);
		Assert.Equal(800000, yesterday.userScore);
		Assert.Equal(3, yesterday.userRanking);
		// Both rows fall in month 12, so both are returned.
		Assert.Equal(2, challenge.GetDailyChallengeResultListByMonth(12).Count);

		// Text without calendar_list sets the results to null instead of keeping the two rows.
		NetworkDataParser.ParseUserDailyChallengeResultData("{\"status\":200}");
		Assert.Null(challenge.userDailyChallengeResultData);
	}
	// ---- point event ----

	[Fact]
	public void EventRankingTakesTheEventStatusBesideTheTransportStatusAndKeepsBothLists()
	{
		// Event 7 is registered as InSession so the parse can find it by event_id and change its
		// status.
		var ev = new STPointEvent(7, "ev", System.DateTime.Now, System.DateTime.Now, "", System.DateTime.Now,
			STEventContent.STEventStatus.kEventStatus_InSession, new List<STEventPointReward>(), new List<STEventRankingReward>(), null, "");
		STModelManager<STEventMaster>.instance.RegisterPointEvent(ev, true);

		// As CLHttpRequest hands it on: the top-level status is the transport's.
		NetworkDataParser.ParseRankingData(Json("{'status':200,'event_id':7,'point':120,'event_status':2," +
			"'top_ranking_list':[{'username':'a','rank':1,'point':300},{'username':'b','rank':2,'point':120}],'user_ranking_list':[{'username':'b','rank':2,'point':120}]}"));

		// event_status in the body, not the top-level status, sets the event's state.
		Assert.Equal(STEventContent.STEventStatus.kEventStatus_InDisplayResult, ev.status);
		Assert.Equal(120, ev.currentUserPoint);
		// The top list keeps its order, ranks 1 then 2, and the user list holds only its one row.
		Assert.Equal(new[] { 1, 2 }, ev.topRankingDataList.Select(r => r.rank));
		Assert.Equal(2, ev.userRankingDataList.Single().rank);
	}
}
