/*
 * Turns server and bundled JSON into the game's in-memory tables and managers. The older path
 * fetches master data with SendRequestGetMasterData and feeds it to ParseStaticData, falling back
 * to a bundled resource on error; ParseUserData replaces or defaults the user tables. The ST path
 * saves downloaded master JSON to disk and registers every master table through ParseMasterData.
 * It has one parser per response for user data, friends, rankings, mail, missions and rewards,
 * each writing into STModelManager singletons or STPlayer. The private helpers GetList, GetBool,
 * GetLong and GetDateTime turn missing or null keys into empty or default values.
 */
using System;
using System.Globalization;
using System.IO;
using LitJson;
using UnityEngine;

public class NetworkDataParser{
	
	/// <summary>
	/// Only builds and sends the request; CompleteFunc and ErrorFunc decide what happens once the
	/// reply arrives.
	/// </summary>
	public static void SendRequestGetMasterData ()
	{
		// マスターデータリクエストを生成
		CLHttpRequest http = HttpRequestConnector.RequestMasterData( CompleteFunc, ErrorFunc);
		// 送信
		http.send();
	}
	
	private static void CompleteFunc(JsonData jd)
	{
		// The request hands back parsed JsonData, but ParseStaticData takes text, so the data is
		// serialised again here and reparsed there.
		ParseStaticData(JsonMapper.ToJson(jd));
		Debug.Log ("Success Get Master Data !");
	}
	
	private static void ErrorFunc(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
	{
		// Any transport or server failure loads the bundled copy instead, so the tables are still
		// filled without a connection.
		ParseStaticLocalData ();
		Debug.Log ("Fail Get Local Data !");
	}
	
	public static void ParseStaticLocalData ()
	{
		ParseStaticData (GetLocalJsonData ());
	}

	public static string GetLocalJsonData ()
	{
		// Resources.Load takes a path under a Resources folder, without the file extension.
		string filePath = "Json/stellight_static_data";
		var DataAsset = Resources.Load(filePath) as TextAsset;
		return DataAsset.text;
	}

	public static void ParseStaticData(string json)
	{
		JsonData allData = JsonMapper.ToObject(json);

		// Each table is replaced wholesale from the array under its TABLE_NAME key, in this fixed
		// order.
		Author.ReplaceTableData (allData [Author.TABLE_NAME]);
		Chapter.ReplaceTableData (allData [Chapter.TABLE_NAME]);
		SubChapter.ReplaceTableData (allData [SubChapter.TABLE_NAME]);
		Music.ReplaceTableData (allData [Music.TABLE_NAME]);
		RegularScore.ReplaceTableData (allData [RegularScore.TABLE_NAME]);
		EventScore.ReplaceTableData (allData [EventScore.TABLE_NAME]);
		
		return;
	}

	// ユーザー情報マージ処理
	public static void ParseUserData(string json)
	{
		JsonData allData = JsonMapper.ToObject(json);

		//ユーザー情報
		if(allData[UserModel.TABLE_NAME].Count > 0){
			UserModel.ReplaceTableData(allData [UserModel.TABLE_NAME]);
			UserModel.GetUserData(true);
		}else{
			// Taken when the server sends no user rows: ParseUserNullData inserts the model's null
			// row and then calls GetUserData(true), as the branch above does.
			ParseUserNullData();
		}

		//スコア情報
		if(allData[UserScore.TABLE_NAME].Count > 0){
			Debug.Log ("pass here ReplaceTableData");
			UserScore.ReplaceTableData(allData [UserScore.TABLE_NAME]);
			UserScore.GetDataList(true);
		}else{
			ParseUserScoreNullData();
		}

		//課金情報
		if(allData[UserPaymentModel.TABLE_NAME].Count > 0){
			// Payment data is replaced only when rows arrive; when none arrive, the earlier data
			// stays.
			UserPaymentModel.ReplaceTableData (allData [UserPaymentModel.TABLE_NAME]);
		}
			
		return;
	}

	//初期化用
	public static void ParseUserScoreNullData()
	{
		// Used when the server returns no score rows: inserts the table's null rows, then calls
		// GetDataList(true).
		UserScore.InsertNullDatas ();
		UserScore.GetDataList (true);
	}
	//初期化用
	public static void ParseUserNullData()
	{
		UserModel.InsertNullData ();
		UserModel.GetUserData (true);
	}

	/*****************
	* ST
	****************/

	// ダウンロードしたマスターデータの保存先 (persistentDataPath直下)
	public static readonly string MASTER_DATA_FILE_NAME = "master_data.json";

	// マスターデータのJSONを端末に保存する
	public static bool SaveMasterDataJson(string json)
	{
		// Null or empty JSON is refused before any write, so an existing saved file is never
		// overwritten with nothing.
		if (string.IsNullOrEmpty(json)) {
			return false;
		}
		try {
			// Overwrites any earlier file; IO errors are logged and reported as false instead of
			// being thrown.
			File.WriteAllText(Path.Combine(Application.persistentDataPath, MASTER_DATA_FILE_NAME), json);
		} catch (Exception e) {
			Debug.LogError(e);
			return false;
		}
		return true;
	}

	// 保存したマスターデータのJSON (無ければnull)
	public static string LoadMasterDataJson()
	{
		string path = Path.Combine(Application.persistentDataPath, MASTER_DATA_FILE_NAME);
		// Returns null to tell the caller that no master data has been saved yet.
		return File.Exists(path) ? File.ReadAllText(path) : null;
	}

	// マスターデータを各STマスターとサーバー設定に登録する (テーブル名は各モデルのTABLE_NAME)
	public static void ParseMasterData(JsonData allData)
	{
		// Each loop reads one table array, and GetList turns a missing table into a loop with no
		// iterations, so a partial master file still registers whatever tables it contains.
		foreach (JsonData d in GetList(allData, STAuthor.TABLE_NAME)) {
			STModelManager<STAuthorMaster>.instance.RegisterAuthor(new STAuthor(STJsonHelper.getInt(d, "id"), STJsonHelper.getString(d, "name")), true);
		}
		foreach (JsonData d in GetList(allData, STChapter.TABLE_NAME)) {
			STModelManager<STChapterMaster>.instance.RegisterChapter(new STChapter(STJsonHelper.getInt(d, "id"), STJsonHelper.getString(d, "name")), true);
		}
		foreach (JsonData d in GetList(allData, STSubChapter.TABLE_NAME)) {
			STModelManager<STChapterMaster>.instance.RegisterSubChapter(new STSubChapter(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "chapter"),
				STJsonHelper.getString(d, "name"), GetBool(d, "is_pay"), STJsonHelper.getString(d, "product_id")));
		}
		// Music and both score tables register into the single music master fetched here.
		STMusicMaster musicMaster = STModelManager<STMusicMaster>.instance;
		foreach (JsonData d in GetList(allData, STMusic.TABLE_NAME)) {
			musicMaster.RegisterMusic(new STMusic(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "subchapter"), STJsonHelper.getString(d, "name"),
				STJsonHelper.getInt(d, "author"), STJsonHelper.getString(d, "filename"), STJsonHelper.getDouble(d, "length"), STJsonHelper.getDouble(d, "bpm"),
				STJsonHelper.getDouble(d, "preview_start"), STJsonHelper.getDouble(d, "preview_end"), STJsonHelper.getString(d, "cover_image"),
				STJsonHelper.getInt(d, "order"), STJsonHelper.getDouble(d, "beat"), STJsonHelper.getDouble(d, "display_bpm"),
				STJsonHelper.getDouble(d, "chorus_start_time"), STJsonHelper.getDouble(d, "chorus_finish_time")), true);
		}
		foreach (JsonData d in GetList(allData, RegularScore.TABLE_NAME)) {
			// Reads from RegularScore.TABLE_NAME, the same key that ParseStaticData uses for its
			// RegularScore table.
			musicMaster.RegisterScore(new STRegularScore(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "music"), STJsonHelper.getString(d, "difficulty"),
				STJsonHelper.getInt(d, "level"), STJsonHelper.getInt(d, "recommend_power")));
		}
		foreach (JsonData d in GetList(allData, STEventScore.TABLE_NAME)) {
			musicMaster.RegisterEventScore(new STEventScore(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "music"), STJsonHelper.getString(d, "difficulty"),
				STJsonHelper.getInt(d, "level"), STJsonHelper.getInt(d, "recommend_power")));
		}

		// Items, consumption counts, boost magnifications and exp items all register into this one
		// item master.
		STItemMaster itemMaster = STModelManager<STItemMaster>.instance;
		foreach (JsonData d in GetList(allData, STItem.TABLE_NAME)) {
			itemMaster.RegisterItem(new STItem(STJsonHelper.getInt(d, "id"), STJsonHelper.getString(d, "name"), STJsonHelper.getString(d, "sprite_name")), true);
		}
		foreach (JsonData d in GetList(allData, STConsumptionItemCount.TABLE_NAME)) {
			itemMaster.RegisterConsumptionItemCount(new STConsumptionItemCount(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "item_id"),
				STJsonHelper.getInt(d, "item_count")), true);
		}
		foreach (JsonData d in GetList(allData, STBoostMagnification.TABLE_NAME)) {
			itemMaster.RegisterBoostMagnification(new STBoostMagnification(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "consume_count"),
				STJsonHelper.getInt(d, "magnification")), true);
		}
		foreach (JsonData d in GetList(allData, STCharacterExpItem.TABLE_NAME)) {
			itemMaster.RegisterCharacterExpItem(new STCharacterExpItem(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "cost"),
				STJsonHelper.getInt(d, "increment")), true);
		}

		STCharacterMaster characterMaster = STModelManager<STCharacterMaster>.instance;
		// Characters are registered before skins because the skin loop below finds each skin's
		// character by id.
		foreach (JsonData d in GetList(allData, STCharacter.TABLE_NAME)) {
			characterMaster.RegisterCharacter(new STCharacter(STJsonHelper.getInt(d, "id"), STJsonHelper.getString(d, "name"),
				STJsonHelper.getInt(d, "growth_type"), STJsonHelper.getString(d, "color_hex")), true);
		}
		foreach (JsonData d in GetList(allData, STCharacterParameter.TABLE_NAME)) {
			// Parameters are keyed by character_id and level, and the level is also stored in the
			// parameter itself.
			characterMaster.RegisterCharacterParameter(STJsonHelper.getInt(d, "character_id"), STJsonHelper.getInt(d, "level"), new STCharacterParameter(
				STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "level"), STJsonHelper.getInt(d, "energy"), STJsonHelper.getInt(d, "soul"),
				STJsonHelper.getInt(d, "mind"), STJsonHelper.getInt(d, "single"), STJsonHelper.getInt(d, "double_tap"), STJsonHelper.getInt(d, "scratch"),
				STJsonHelper.getInt(d, "flick"), STJsonHelper.getInt(d, "hold"), STJsonHelper.getInt(d, "tension"), STJsonHelper.getInt(d, "luck"),
				STJsonHelper.getInt(d, "critical"), STJsonHelper.getInt(d, "judge_correction"), STJsonHelper.getInt(d, "cure")));
		}
		// 成長タイプごとの最大レベルと、レベルごとの必要経験値 (growth_type, level, exp)
		JsonData levels = GetList(allData, STCharacterMaster.CHARACTER_LEVEL_TABLE_NAME);
		// Makes three passes over the level rows: the growth type count is the highest growth_type
		// plus one, then the highest level per type is found, then the exp for each type and level
		// is filled in.
		int growthTypeCount = 0;
		foreach (JsonData d in levels) {
			growthTypeCount = Math.Max(growthTypeCount, STJsonHelper.getInt(d, "growth_type") + 1);
		}
		// Both arrays are replaced, not merged, on every parse.
		characterMaster.maxLevelTable = new int[growthTypeCount];
		characterMaster.expTable = new int[growthTypeCount][];
		foreach (JsonData d in levels) {
			int growthType = STJsonHelper.getInt(d, "growth_type");
			characterMaster.maxLevelTable[growthType] = Math.Max(characterMaster.maxLevelTable[growthType], STJsonHelper.getInt(d, "level"));
		}
		for (int i = 0; i < growthTypeCount; i++) {
			// Rows (type 0, level 1, exp 0), (0, 2, 100) and (1, 1, 0) give two types with max
			// levels 2 and 1, arrays of length 3 and 2 indexed directly by level, and
			// expTable[0][2] = 100; levels with no row keep 0.
			characterMaster.expTable[i] = new int[characterMaster.maxLevelTable[i] + 1];
		}
		foreach (JsonData d in levels) {
			characterMaster.expTable[STJsonHelper.getInt(d, "growth_type")][STJsonHelper.getInt(d, "level")] = STJsonHelper.getInt(d, "exp");
		}
		foreach (JsonData d in GetList(allData, STCharacterSkin.TABLE_NAME)) {
			STCharacterSkin skin = new STCharacterSkin(STJsonHelper.getInt(d, "id"), STJsonHelper.getString(d, "name"), STJsonHelper.getInt(d, "order"),
				STJsonHelper.getString(d, "image_file_name"), STJsonHelper.getString(d, "thumbnail_image_name"));
			// The same skin object goes to both skin masters and, when its character is found, to
			// the character as well; a skin whose character is unknown is kept only in the
			// masters.
			STModelManager<STSkinMaster>.instance.RegisterCharacterSkin(skin, true);
			STModelManager<STCharacterSkinMaster>.instance.RegisterCharacterSkin(skin, true);
			STCharacter skinCharacter = characterMaster.FindCharacterById(STJsonHelper.getInt(d, "character"));
			if (skinCharacter != null) {
				skinCharacter.RegisterCharacterSkin(skin);
			}
		}

		foreach (JsonData d in GetList(allData, STClass.TABLE_NAME)) {
			STModelManager<STClassMaster>.instance.RegisterClass(new STClass(STJsonHelper.getInt(d, "id"), STJsonHelper.getString(d, "image_key"),
				STJsonHelper.getString(d, "name"), STJsonHelper.getInt(d, "rating"), STJsonHelper.getInt(d, "order")), true);
		}
		foreach (JsonData d in GetList(allData, STIcon.TABLE_NAME)) {
			STModelManager<STIconMaster>.instance.RegisterIcon(new STIcon(STJsonHelper.getInt(d, "id"), STJsonHelper.getString(d, "name"),
				STJsonHelper.getString(d, "sprite_name"), STJsonHelper.getInt(d, "sort_order")), true);
		}
		foreach (JsonData d in GetList(allData, STHonorary.TABLE_NAME)) {
			STModelManager<STHonoraryMaster>.instance.RegisterHonorary(new STHonorary(STJsonHelper.getInt(d, "id"), STJsonHelper.getString(d, "name"),
				STJsonHelper.getString(d, "sprite_name"), STJsonHelper.getInt(d, "sort_order")), true);
		}

		// ランク (id) ごとの次のランクまでの必要経験値
		STUserMaster userMaster = STModelManager<STUserMaster>.instance;
		JsonData userLevels = GetList(allData, STUserMaster.USER_LEVEL_TABLE_NAME);
		// Rank ids index the table directly: ids 1 to 50 give maxRank 50 and an array of 51 slots,
		// with slot 0 unused unless a row has id 0. With no rows, maxRank is 0 and the array has
		// one slot.
		int maxRank = 0;
		foreach (JsonData d in userLevels) {
			maxRank = Math.Max(maxRank, STJsonHelper.getInt(d, "id"));
		}
		userMaster.maxRank = maxRank;
		userMaster.userLevelTable = new int[maxRank + 1];
		foreach (JsonData d in userLevels) {
			userMaster.userLevelTable[STJsonHelper.getInt(d, "id")] = STJsonHelper.getInt(d, "exp");
		}
		foreach (JsonData d in GetList(allData, STBannerItem.TABLE_NAME)) {
			// Banner start and end dates are passed on as raw strings rather than parsed with
			// GetDateTime.
			userMaster.RegisterBanner(new STBannerItem(STJsonHelper.getInt(d, "id"), STJsonHelper.getString(d, "url"), STJsonHelper.getInt(d, "call_back_type"),
				STJsonHelper.getString(d, "json"), STJsonHelper.getString(d, "start_date"), STJsonHelper.getString(d, "end_date")));
		}

		// ポイントイベント (報酬と注意事項は event / tips の列で紐づく)
		foreach (JsonData d in GetList(allData, STPointEvent.TABLE_NAME)) {
			// For each event, the whole reward and tips tables are scanned again and filtered on
			// their event or tips column.
			int eventId = STJsonHelper.getInt(d, "id");
			System.Collections.Generic.List<STEventPointReward> pointRewards = new System.Collections.Generic.List<STEventPointReward>();
			foreach (JsonData r in GetList(allData, STEventPointReward.TABLE_NAME)) {
				if (STJsonHelper.getInt(r, "event") != eventId) continue;
				STEventPointReward reward = new STEventPointReward(STJsonHelper.getInt(r, "required_point"));
				// Each reward row holds one item, given by item_kind cast to STItemKind and by
				// item_id.
				reward.RegisterItem((STItemKind)STJsonHelper.getInt(r, "item_kind"), STJsonHelper.getInt(r, "item_id"));
				pointRewards.Add(reward);
			}
			System.Collections.Generic.List<STEventRankingReward> rankingRewards = new System.Collections.Generic.List<STEventRankingReward>();
			foreach (JsonData r in GetList(allData, STEventRankingReward.TABLE_NAME)) {
				if (STJsonHelper.getInt(r, "event") != eventId) continue;
				// Each ranking reward covers the band from min_rank to max_rank given in its row.
				STEventRankingReward reward = new STEventRankingReward(STJsonHelper.getInt(r, "min_rank"), STJsonHelper.getInt(r, "max_rank"));
				reward.RegisterItem((STItemKind)STJsonHelper.getInt(r, "item_kind"), STJsonHelper.getInt(r, "item_id"));
				rankingRewards.Add(reward);
			}
			STTips tips = null;
			// A missing tips column is read as -1, so an event without tips keeps tips as null
			// unless some tips row has id -1.
			int tipsId = STJsonHelper.getInt(d, "tips", -1);
			foreach (JsonData t in GetList(allData, STTips.TABLE_NAME)) {
				if (STJsonHelper.getInt(t, "id") != tipsId) continue;
				System.Collections.Generic.List<STTipsContent> contents = new System.Collections.Generic.List<STTipsContent>();
				foreach (JsonData c in GetList(allData, STTipsContent.TABLE_NAME)) {
					if (STJsonHelper.getInt(c, "tips") != tipsId) continue;
					contents.Add(new STTipsContent(STJsonHelper.getInt(c, "id"), STJsonHelper.getString(c, "title"), STJsonHelper.getString(c, "body"),
						STJsonHelper.getString(c, "image_file_name"), STJsonHelper.getInt(c, "order")));
				}
				// Contents are sorted by their order column so that display follows it rather than
				// row order; if several tips rows share the id, the last one built is used.
				contents.Sort((a, b) => a.order.CompareTo(b.order));
				tips = new STTips(tipsId, contents);
			}
			// Missing or empty dates arrive from GetDateTime as DateTime.MinValue.
			STModelManager<STEventMaster>.instance.RegisterPointEvent(new STPointEvent(eventId, STJsonHelper.getString(d, "title"),
				GetDateTime(d, "start_date"), GetDateTime(d, "finish_date"), STJsonHelper.getString(d, "button_image_name"),
				GetDateTime(d, "result_hide_date"), (STEventContent.STEventStatus)STJsonHelper.getInt(d, "status"),
				pointRewards, rankingRewards, tips, STJsonHelper.getString(d, "point_file_image_name")), true);
		}

		STShopMaster shopMaster = STModelManager<STShopMaster>.instance;
		foreach (JsonData d in GetList(allData, STOrbShop.TABLE_NAME)) {
			// Each orb shop row keeps separate iOS and Android prices from their own columns.
			shopMaster.RegisterOrbShopData(new STOrbShop(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "price_ios"), STJsonHelper.getInt(d, "price_android"),
				STJsonHelper.getInt(d, "order"), STJsonHelper.getInt(d, "count"), STJsonHelper.getString(d, "description"),
				STJsonHelper.getString(d, "bundle_id"), STJsonHelper.getString(d, "image_file_name")), true);
		}
		foreach (JsonData d in GetList(allData, STOrbStoreItem.TABLE_NAME)) {
			shopMaster.RegisterOrbStoreItemData(new STOrbStoreItem(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "item_id"), STJsonHelper.getInt(d, "count"),
				STJsonHelper.getInt(d, "value"), STJsonHelper.getString(d, "image_file_name"), STJsonHelper.getString(d, "description")), true);
		}
		foreach (JsonData d in GetList(allData, STFreeStoreItem.TABLE_NAME)) {
			shopMaster.RegisterFreeStoreItemData(new STFreeStoreItem(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "item_id"), STJsonHelper.getInt(d, "count"),
				STJsonHelper.getInt(d, "value"), STJsonHelper.getString(d, "image_file_name"), STJsonHelper.getString(d, "description")), true);
		}

		// The reward and condition masters are reset and filled before the mission tables, whose
		// rows carry condition ids.
		ParseRewardMasterData(allData);
		ParseMissionConditionMasterData(allData);
		STMissionMaster missionMaster = STModelManager<STMissionMaster>.instance;
		// Groups are registered first because each normal mission is added to its group by lookup;
		// a mission whose group is missing is still registered but joins no group.
		foreach (JsonData d in GetList(allData, STNormalMissionGroup.TABLE_NAME)) {
			missionMaster.RegisterNormalMissionGroup(new STNormalMissionGroup(STJsonHelper.getInt(d, "id"), STJsonHelper.getString(d, "title")), true);
		}
		foreach (JsonData d in GetList(allData, STNormalMission.TABLE_NAME)) {
			STNormalMission mission = new STNormalMission(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "step"), STJsonHelper.getInt(d, "condition_id"),
				STJsonHelper.getString(d, "title"), GetBool(d, "is_default_appear"));
			// item_count_id_list is an array inside the row, and each element is cast straight to
			// int.
			foreach (JsonData id in GetList(d, "item_count_id_list")) {
				mission.AddItemId((int)id);
			}
			missionMaster.RegisterNormalMission(mission, true);
			STNormalMissionGroup group = missionMaster.FindNormalMissionGroupById(STJsonHelper.getInt(d, "mission_group_id"));
			if (group != null) {
				group.AddMissionId(mission.id);
			}
		}
		// Daily missions carry a level instead of a step and are not attached to any group.
		foreach (JsonData d in GetList(allData, STDailyMission.TABLE_NAME)) {
			STDailyMission mission = new STDailyMission(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "level"), STJsonHelper.getInt(d, "condition_id"),
				STJsonHelper.getString(d, "title"));
			foreach (JsonData id in GetList(d, "item_count_id_list")) {
				mission.AddItemId((int)id);
			}
			missionMaster.RegisterDailyMission(mission, true);
		}
		foreach (JsonData d in GetList(allData, STDailyMissionEnforceCompleteCost.TABLE_NAME)) {
			missionMaster.RegisterMissionEnforceCompleteCost(new STDailyMissionEnforceCompleteCost(STJsonHelper.getInt(d, "id"),
				STJsonHelper.getInt(d, "mission_level"), STJsonHelper.getInt(d, "cost"), STJsonHelper.getInt(d, "time")), true);
		}

		// サーバー設定 (key, value)
		STServerConfigManager config = STServerConfigManager.instance;
		// Four typed key/value tables feed the server config; bool values accept true/false or 1/0
		// through GetBool.
		foreach (JsonData d in GetList(allData, STServerConfigManager.ST_SERVER_CONFIG_INT)) {
			config.SetInt(STJsonHelper.getString(d, "key"), STJsonHelper.getInt(d, "value"));
		}
		foreach (JsonData d in GetList(allData, STServerConfigManager.ST_SERVER_CONFIG_FLOAT)) {
			config.SetFloat(STJsonHelper.getString(d, "key"), STJsonHelper.getFloat(d, "value"));
		}
		foreach (JsonData d in GetList(allData, STServerConfigManager.ST_SERVER_CONFIG_STRING)) {
			config.SetString(STJsonHelper.getString(d, "key"), STJsonHelper.getString(d, "value"));
		}
		foreach (JsonData d in GetList(allData, STServerConfigManager.ST_SERVER_CONFIG_BOOL)) {
			config.SetBool(STJsonHelper.getString(d, "key"), GetBool(d, "value"));
		}
	}

	// ログインしたユーザーのデータ (user_table、スコア、アイテム、キャラクター、スキン、アイコン、称号)
	public static void ParseDynamicUserData(JsonData jd)
	{
		STPlayer player = STPlayer.instance;
		// With several user rows, the last one becomes playerData; isGuestUser is set to false
		// only when at least one row is present.
		foreach (JsonData d in GetList(jd, STPlayerData.TABLE_NAME)) {
			STPlayerData playerData = new STPlayerData(STJsonHelper.getString(d, "username"), STJsonHelper.getString(d, "nickname"),
				STJsonHelper.getInt(d, "rank"), STJsonHelper.getInt(d, "favorite_music"), STJsonHelper.getInt(d, "rating"),
				STJsonHelper.getString(d, "short_description"), STJsonHelper.getInt(d, "playcount"), STJsonHelper.getInt(d, "exp"),
				STJsonHelper.getInt(d, "current_character_id"));
			playerData.ChangeIconId(STJsonHelper.getInt(d, "icon_id"));
			playerData.ChangeHonoraryId(STJsonHelper.getInt(d, "honorary_id"));
			player.playerData = playerData;
			player.isGuestUser = false;
			// A missing friend_max_count keeps the player's current limit.
			player.maxFriendCount = STJsonHelper.getInt(d, "friend_max_count", player.maxFriendCount);
		}
		foreach (JsonData d in GetList(jd, UserScore.TABLE_NAME)) {
			ScoreRank rank = ScoreRank.NONE;
			// TryParse matches the high_rank text against ScoreRank names without throwing when
			// the text is empty or unknown.
			System.Enum.TryParse(STJsonHelper.getString(d, "high_rank"), out rank);
			STModelManager<STUserScoreManager>.instance.RegisterUserScore(new STUserScore(STJsonHelper.getInt(d, "score"), STJsonHelper.getInt(d, "high_score"),
				rank, GetBool(d, "is_fullcombo"), GetBool(d, "is_allperfect")));
		}
		foreach (JsonData d in GetList(jd, "user_item_list")) {
			STModelManager<STItemManager>.instance.SetItemCount(STJsonHelper.getInt(d, "item_id"), STJsonHelper.getInt(d, "count"));
		}
		foreach (JsonData d in GetList(jd, "user_character_list")) {
			STUserCharacter character = new STUserCharacter(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "character_id"),
				STJsonHelper.getInt(d, "level"), STJsonHelper.getInt(d, "exp"));
			STModelManager<STCharacterManager>.instance.RegisterCharacter(character);
			// The current skin is set right after registration, using the characterId of the
			// character just built.
			STModelManager<STCharacterManager>.instance.SetCharacterCurrentSkin(character.characterId, STJsonHelper.getInt(d, "skin_id"));
		}
		foreach (JsonData d in GetList(jd, "user_skin_list")) {
			// Owned skins, icons and honoraries are recorded by id only.
			STModelManager<STUserSkinManager>.instance.AddUserCharacterSkin(STJsonHelper.getInt(d, "id"));
		}
		foreach (JsonData d in GetList(jd, "user_icon_list")) {
			player.RegisterUserIcon(STJsonHelper.getInt(d, "id"));
		}
		foreach (JsonData d in GetList(jd, "user_honorary_list")) {
			player.RegisterUserHonorary(STJsonHelper.getInt(d, "id"));
		}
	}

	// フレンド一覧 (friend_list) と上限数 (friend_max_count)
	public static void ParseFriendListData(JsonData jd)
	{
		foreach (JsonData data in GetList(jd, "friend_list")) {
			STModelManager<STFriendManager>.instance.RegisterFriend(CreateFriend(data), true);
		}
		// The limit is updated only when its key is present; the list itself may be absent, in
		// which case nothing is registered.
		if (jd.Keys.Contains("friend_max_count")) {
			STPlayer.instance.maxFriendCount = (int)jd["friend_max_count"];
		}
	}

	// 自分が申請中のユーザー一覧 (friend_apply_for_list) と申請の上限数 (friend_apply_for_max_count)
	public static void ParseFriendApplyForUserListData(JsonData jd)
	{
		foreach (JsonData data in GetList(jd, "friend_apply_for_list")) {
			STModelManager<STFriendManager>.instance.RegisterFriendApplyForUser(CreateFriend(data), true);
		}
		if (jd.Keys.Contains("friend_apply_for_max_count")) {
			STPlayer.instance.applyForFriendCount = (int)jd["friend_apply_for_max_count"];
		}
	}

	// 自分に申請してきたユーザー一覧 (friend_apply_from_list)
	public static void ParseFriendApplyFromUserListData(JsonData jd)
	{
		foreach (JsonData data in GetList(jd, "friend_apply_from_list")) {
			STModelManager<STFriendManager>.instance.RegisterFriendApplyFromUser(CreateFriend(data), true);
		}
	}

	// フレンドランキング (ranking_list、自分も含む)
	public static void ParseFriendRankingListData(JsonData jd)
	{
		foreach (JsonData data in GetList(jd, "ranking_list")) {
			// Ranking rows add the ranking position and a user_flag to the columns that
			// CreateFriend reads for friends.
			STFriendRanking friend = new STFriendRanking(
				STJsonHelper.getInt(data, "friend_id"),
				STJsonHelper.getString(data, "username"),
				STJsonHelper.getString(data, "nickname"),
				STJsonHelper.getInt(data, "rank"),
				GetLong(data, "total_score"),
				GetBool(data, "is_favorite"),
				GetDateTime(data, "last_login"),
				STJsonHelper.getInt(data, "honorary_id"),
				STJsonHelper.getInt(data, "icon_id"),
				STJsonHelper.getInt(data, "rating"),
				STJsonHelper.getInt(data, "ranking"),
				GetBool(data, "user_flag"));
			STModelManager<STFriendManager>.instance.RegisterFriendRanking(friend, true);
		}
	}

	// フレンド検索の結果 (user)
	public static void ParseFriendSearchRequest(JsonData jd)
	{
		// Reads the single object under the user key, which has the same shape as a friend row.
		STModelManager<STFriendManager>.instance.SetFriendSearchData(CreateFriend(jd["user"]));
	}

	// 今日のデイリーチャレンジ
	public static void ParseDailyChallengeData(string json)
	{
		// Passes the whole reply text to DailyChallengeModel.Deserialize rather than parsing it
		// with LitJson here.
		STModelManager<STChallengeManager>.instance.RegisterDailyChallenge(DailyChallengeModel.Deserialize(json));
	}

	// デイリーチャレンジの結果一覧 (calendar_list)。読めなければ結果一覧をnullにする
	public static void ParseUserDailyChallengeResultData(string json)
	{
		STChallengeManager manager = STModelManager<STChallengeManager>.instance;
		DailyChallengeResultListModel resultList = null;
		// A malformed reply is logged rather than thrown, and then takes the null-result path
		// below.
		try {
			resultList = DailyChallengeResultListModel.Deserialize(json);
		} catch (Exception e) {
			Debug.LogError(e);
		}
		if (resultList == null || resultList.calendarList == null) {
			// Null, rather than an empty dictionary, marks the results as unavailable.
			manager.userDailyChallengeResultData = null;
			return;
		}
		// A fresh dictionary drops any results from an earlier parse before the new calendar
		// entries are registered.
		manager.userDailyChallengeResultData = new System.Collections.Generic.Dictionary<int, DailyChallengeResultModel>();
		foreach (DailyChallengeResultModel result in resultList.calendarList) {
			manager.RegisterUserDailyChallengeResultList(result, true);
		}
	}

	// ポイントイベントのランキング (event_id のイベントへ)
	public static void ParseRankingData(JsonData jd)
	{
		// A reply without event_id is looked up as -1; if no event matches, nothing is changed.
		STPointEvent pointEvent = STModelManager<STEventMaster>.instance.FindPointEventById(STJsonHelper.getInt(jd, "event_id", -1));
		if (pointEvent == null) {
			return;
		}
		// Cleared before refilling so the ranking lists hold only this reply's entries.
		pointEvent.Clear();
		pointEvent.currentUserPoint = STJsonHelper.getInt(jd, "point");
		// CLHttpRequest overwrites the answer's own "status" with the transport's, so the event's comes under its own key.
		if (jd.Keys.Contains("event_status")) {
			pointEvent.UpdateEventStatus((STEventContent.STEventStatus)(int)jd["event_status"]);
		}
		foreach (JsonData data in GetList(jd, "top_ranking_list")) {
			pointEvent.AddTopRankingDataList(CreateRankingData(data));
		}
		foreach (JsonData data in GetList(jd, "user_ranking_list")) {
			pointEvent.AddUserRankingDataList(CreateRankingData(data));
		}
	}

	// ホームのバッジ数
	public static void ParseHomeSceneUpdateCount(JsonData jd, STHomeBadgeController badgeController)
	{
		// Both reward counts are read into locals first because each is used twice below.
		int playRewardCount = STJsonHelper.getInt(jd, "play_reward_count");
		int videoRewardCount = STJsonHelper.getInt(jd, "video_reward_count");
		badgeController.SetNewsBadgeCount(STJsonHelper.getInt(jd, "news_count"));
		badgeController.SetMailBadgeCount(STJsonHelper.getInt(jd, "mail_count"));
		badgeController.SetMissionBadgeCount(STJsonHelper.getInt(jd, "mission_count"));
		badgeController.SetLoginRewardBadgeCount(STJsonHelper.getInt(jd, "login_reward_count"));
		badgeController.SetPlayRewardBadgeCount(playRewardCount);
		badgeController.SetVideoBadgeCount(videoRewardCount);
		// The combined reward badge is the sum of the two, so 2 play rewards and 3 video rewards
		// show 5.
		badgeController.SetRewardBadgeCount(playRewardCount + videoRewardCount);
	}

	// 未受け取りのメール (mail_list) と受け取り済みのメール (received_mail_list)
	public static bool ParseMailList(JsonData jd)
	{
		// Without a mail_list array, false is returned and the manager is left as it was; only a
		// valid reply clears it.
		if (!jd.Keys.Contains("mail_list") || !jd["mail_list"].IsArray) {
			return false;
		}
		STMailManager manager = STModelManager<STMailManager>.instance;
		manager.Clear();
		foreach (JsonData data in jd["mail_list"]) {
			manager.AddMail(CreateMail(data));
		}
		// received_mail_list is optional; if it is absent, the manager holds only unreceived mail
		// after the clear.
		foreach (JsonData data in GetList(jd, "received_mail_list")) {
			manager.AddReceivedLog(CreateMail(data));
		}
		return true;
	}

	// 通常ミッションのグループ一覧 (permanent_mission_list)
	public static void ParseUserNormalMissionListData(JsonData jd)
	{
		foreach (JsonData data in GetList(jd, "permanent_mission_list")) {
			STUserNormalMissionGroup group = new STUserNormalMissionGroup(
				STJsonHelper.getInt(data, "mission_group_id"),
				STJsonHelper.getInt(data, "clear_count"),
				STJsonHelper.getInt(data, "complete_progress_count"),
				STJsonHelper.getInt(data, "received_progress_count"));
			STModelManager<STUserNormalMissionManager>.instance.RegisterUserNormalMissionGroup(group);
		}
	}

	// デイリーミッション一覧 (each_day_mission_list)、残り実行数、シャッフル回数。
	// 受け取り済みのミッションは持たない (ChangeStateと同じ)
	public static void ParseUserDailyMissionListData(JsonData jd)
	{
		STUserDailyMissionManager manager = STModelManager<STUserDailyMissionManager>.instance;
		foreach (JsonData data in GetList(jd, "each_day_mission_list")) {
			MissionState status = (MissionState)STJsonHelper.getInt(data, "status");
			if (status == MissionState.RECIEVED) {
				continue;
			}
			manager.RegisterUserDailyMission(new STUserDailyMission(
				STJsonHelper.getInt(data, "mission_id"),
				STJsonHelper.getInt(data, "count_for_clear"),
				status,
				GetDateTime(data, "start_date_time"),
				GetDateTime(data, "time_to_complete")));
		}
		// Each counter changes only when its key is present.
		if (jd.Keys.Contains("can_execute_count")) {
			manager.canExecuteCount = (int)jd["can_execute_count"];
		}
		if (jd.Keys.Contains("shuffle_count")) {
			manager.dailyMissionShuffleCount = (int)jd["shuffle_count"];
		}
	}

	// プレイ回数報酬 (user_play_reward_list) とプレイ回数 (play_count)
	public static bool ParseUserPlayRewardData(JsonData jd)
	{
		// A missing or non-array list returns false before anything is registered.
		if (!jd.Keys.Contains("user_play_reward_list") || !jd["user_play_reward_list"].IsArray) {
			return false;
		}
		// Each entry is registered with its is_received and can_receive flags, both read through
		// GetBool.
		foreach (JsonData data in jd["user_play_reward_list"]) {
			STUserPlayReward reward = new STUserPlayReward(
				STJsonHelper.getInt(data, "play_reward_id"),
				GetBool(data, "is_received"),
				GetBool(data, "can_receive"));
			STModelManager<STUserRewardManager>.instance.RegisterUserPlayRewardData(reward, true);
		}
		if (jd.Keys.Contains("play_count")) {
			// play_count is read only after the list has been accepted.
			STPlayer.instance.dailyPlayCount = (int)jd["play_count"];
		}
		return true;
	}

	// 定時(動画)報酬 (user_video_reward_list)。報酬アイテムはマスターの定時報酬から
	public static bool ParseUserVideoRewardData(JsonData jd)
	{
		if (!jd.Keys.Contains("user_video_reward_list") || !jd["user_video_reward_list"].IsArray) {
			return false;
		}
		foreach (JsonData data in jd["user_video_reward_list"]) {
			STUserVideoReward reward = new STUserVideoReward(
				STJsonHelper.getInt(data, "video_reward_id"),
				GetBool(data, "is_received"),
				GetBool(data, "can_receive"));
			// Item count ids are copied from the video reward master, so ParseRewardMasterData
			// must have run first; an unknown id leaves the reward with no item count ids.
			STVideoReward master = STModelManager<STRewardMaster>.instance.FindVideoReward(reward.videoRewardId);
			if (master != null) {
				foreach (int itemCountId in master.itemCountIdList) {
					reward.AddItemCountId(itemCountId);
				}
			}
			STModelManager<STUserRewardManager>.instance.RegisterUserVideoRewardData(reward, true);
		}
		return true;
	}

	// 報酬マスター (プレイ回数・ログイン・定時報酬)。item_count_id_list はその報酬のアイテム個数ID
	public static void ParseRewardMasterData(JsonData allData)
	{
		STRewardMaster master = STModelManager<STRewardMaster>.instance;
		// InitRewardList is called before any of the three reward tables is registered.
		master.InitRewardList();
		foreach (JsonData data in GetList(allData, STPlayReward.TABLE_NAME)) {
			STPlayReward reward = new STPlayReward(STJsonHelper.getInt(data, "id"), STJsonHelper.getInt(data, "count"));
			AddItemCountIds(reward, data);
			master.RegisterReward(reward, true);
		}
		foreach (JsonData data in GetList(allData, STLoginReward.TABLE_NAME)) {
			STLoginReward reward = new STLoginReward(STJsonHelper.getInt(data, "id"), STJsonHelper.getInt(data, "day"));
			AddItemCountIds(reward, data);
			master.RegisterReward(reward, true);
		}
		foreach (JsonData data in GetList(allData, STVideoReward.TABLE_NAME)) {
			STVideoReward reward = new STVideoReward(STJsonHelper.getInt(data, "id"), STJsonHelper.getInt(data, "time"));
			AddItemCountIds(reward, data);
			master.RegisterReward(reward, true);
		}
	}

	// ミッション達成条件マスター (条件の対応表と、種類ごとの条件)
	public static void ParseMissionConditionMasterData(JsonData allData)
	{
		STMissionMaster master = STModelManager<STMissionMaster>.instance;
		master.InitConditionList();
		// Both master calls run before any condition is registered; each table below maps to its
		// own Register method on the same master.
		master.ClearMissionConditions();
		foreach (JsonData d in GetList(allData, STMissionCondition.TABLE_NAME)) {
			master.RegisterMissionCondition(new STMissionCondition(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "management_id"),
				STJsonHelper.getInt(d, "condition_type"), STJsonHelper.getInt(d, "condition_id")), true);
		}
		foreach (JsonData d in GetList(allData, STMusicScoreMissionCondition.TABLE_NAME)) {
			master.RegisterMusicScoreMissionCondition(new STMusicScoreMissionCondition(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "difficulty"),
				STJsonHelper.getInt(d, "score_rank"), STJsonHelper.getInt(d, "clear_count"), GetBool(d, "is_just_difficulty")), true);
		}
		foreach (JsonData d in GetList(allData, STNotesMissionCondition.TABLE_NAME)) {
			master.RegisterNotesMissionCondition(new STNotesMissionCondition(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "note_type"),
				STJsonHelper.getInt(d, "judgement"), STJsonHelper.getInt(d, "count")), true);
		}
		foreach (JsonData d in GetList(allData, STComboMissionCondition.TABLE_NAME)) {
			master.RegisterComboMissionCondition(new STComboMissionCondition(STJsonHelper.getInt(d, "id"), GetBool(d, "is_one_time"),
				STJsonHelper.getInt(d, "required_combo_count"), STJsonHelper.getInt(d, "count")), true);
		}
		foreach (JsonData d in GetList(allData, STFeverMissionCondition.TABLE_NAME)) {
			master.RegisterFeverMissionCondition(new STFeverMissionCondition(STJsonHelper.getInt(d, "id"), GetBool(d, "need_clear"),
				STJsonHelper.getInt(d, "fever_count")), true);
		}
		foreach (JsonData d in GetList(allData, STScoreMissionCondition.TABLE_NAME)) {
			master.RegisterScoreMissionCondition(new STScoreMissionCondition(STJsonHelper.getInt(d, "id"), GetBool(d, "is_one_time"),
				STJsonHelper.getInt(d, "required_score_count"), GetLong(d, "required_score")), true);
		}
		foreach (JsonData d in GetList(allData, STAcquiringItemMissionCondition.TABLE_NAME)) {
			master.RegisterPossessionMissionCondition(new STAcquiringItemMissionCondition(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "item_id"),
				STJsonHelper.getInt(d, "count")), true);
		}
		foreach (JsonData d in GetList(allData, STConsumptionMissionCondition.TABLE_NAME)) {
			master.RegisterConsumptionMissionCondition(new STConsumptionMissionCondition(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "item_id"),
				STJsonHelper.getInt(d, "count")), true);
		}
		foreach (JsonData d in GetList(allData, STCharacterMissionCondition.TABLE_NAME)) {
			master.RegisterCharacterMissionCondition(new STCharacterMissionCondition(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "character_id"),
				STJsonHelper.getInt(d, "count")), true);
		}
		foreach (JsonData d in GetList(allData, STVideoRewardMissionCondition.TABLE_NAME)) {
			master.RegisterVideoRewardMissionCondition(new STVideoRewardMissionCondition(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "count")), true);
		}
		foreach (JsonData d in GetList(allData, STDailyChallengePlayMissionCondition.TABLE_NAME)) {
			master.RegisterDailyChallengePlayMissionCondition(new STDailyChallengePlayMissionCondition(STJsonHelper.getInt(d, "id"),
				STJsonHelper.getInt(d, "clear_count")), true);
		}
		foreach (JsonData d in GetList(allData, STDailyChallengeRankingMissionCondition.TABLE_NAME)) {
			master.RegisterDailyChallengeRankingMissionCondition(new STDailyChallengeRankingMissionCondition(STJsonHelper.getInt(d, "id"),
				STJsonHelper.getInt(d, "clear_count"), STJsonHelper.getInt(d, "ranking")), true);
		}
		foreach (JsonData d in GetList(allData, STPlayerRankMissionCondition.TABLE_NAME)) {
			master.RegisterPlayerRankMissionCondition(new STPlayerRankMissionCondition(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "level")), true);
		}
		foreach (JsonData d in GetList(allData, STClassMissionCondition.TABLE_NAME)) {
			master.RegisterClassMissionCondition(new STClassMissionCondition(STJsonHelper.getInt(d, "id"), STJsonHelper.getInt(d, "rank")), true);
		}
	}

	private static void AddItemCountIds(STSuperReward reward, JsonData data)
	{
		// Shared by the play, login and video rewards through their STSuperReward base.
		foreach (JsonData id in GetList(data, "item_count_id_list")) {
			reward.AddToItemCountIdList((int)id);
		}
	}

	private static STFriend CreateFriend(JsonData data)
	{
		// Used by the friend list, both application lists and the search result, so all of them
		// read the same columns.
		return new STFriend(
			STJsonHelper.getInt(data, "friend_id"),
			STJsonHelper.getString(data, "username"),
			STJsonHelper.getString(data, "nickname"),
			STJsonHelper.getInt(data, "rank"),
			GetLong(data, "total_score"),
			GetBool(data, "is_favorite"),
			GetDateTime(data, "last_login"),
			STJsonHelper.getInt(data, "honorary_id"),
			STJsonHelper.getInt(data, "icon_id"),
			STJsonHelper.getInt(data, "rating"));
	}

	/// <summary>
	/// Ranking rows use honorary_title_id where friend rows use honorary_id, and pass 1 as the
	/// fallback for player_rank.
	/// </summary>
	private static STRankingData CreateRankingData(JsonData data)
	{
		return new STRankingData(
			STJsonHelper.getString(data, "username"),
			STJsonHelper.getString(data, "nickname"),
			STJsonHelper.getInt(data, "rank"),
			STJsonHelper.getInt(data, "point"),
			STJsonHelper.getString(data, "description"),
			STJsonHelper.getInt(data, "icon_id"),
			STJsonHelper.getInt(data, "honorary_title_id"),
			STJsonHelper.getInt(data, "player_rank", 1));
	}

	/// <summary>
	/// Each mail row carries one attached item as item_kind and item_id, with limit_time parsed
	/// through GetDateTime.
	/// </summary>
	private static STMail CreateMail(JsonData data)
	{
		return new STMail(
			STJsonHelper.getInt(data, "mail_id"),
			GetDateTime(data, "limit_time"),
			STJsonHelper.getString(data, "title"),
			(STItemKind)STJsonHelper.getInt(data, "item_kind"),
			STJsonHelper.getInt(data, "item_id"),
			STJsonHelper.getString(data, "description"));
	}

	// 配列 (無ければ空)
	private static JsonData GetList(JsonData jd, string key)
	{
		// A missing, null or non-array value gives a new empty array, so callers can use foreach
		// without checks.
		if (jd.Keys.Contains(key) && jd[key] != null && jd[key].IsArray) {
			return jd[key];
		}
		JsonData empty = new JsonData();
		empty.SetJsonType(JsonType.Array);
		return empty;
	}

	// true/false と 1/0 の両方を読む
	private static bool GetBool(JsonData data, string key)
	{
		if (!data.Keys.Contains(key) || data[key] == null) {
			return false;
		}
		JsonData value = data[key];
		// Booleans are read as they are, integers go through ConvertIntToBool, and any other type,
		// such as a string, counts as false.
		if (value.IsBoolean) {
			return (bool)value;
		}
		return value.IsInt && DataUtility.ConvertIntToBool((int)value);
	}

	private static long GetLong(JsonData data, string key)
	{
		if (!data.Keys.Contains(key) || data[key] == null) {
			return 0;
		}
		JsonData value = data[key];
		// Integer-typed values are widened to long; other values are cast to long directly.
		return value.IsInt ? (int)value : (long)value;
	}

	// "yyyy-MM-dd HH:mm:ss"。空ならDateTime.MinValue
	private static DateTime GetDateTime(JsonData data, string key)
	{
		// A missing key is read as the empty string, so it also returns DateTime.MinValue.
		string text = STJsonHelper.getString(data, key, string.Empty);
		if (string.IsNullOrEmpty(text)) {
			return DateTime.MinValue;
		}
		// Invariant culture keeps the parse independent of the device locale; non-empty text that
		// does not parse throws FormatException.
		return DateTime.Parse(text, CultureInfo.InvariantCulture);
	}
}
