/*
 * Each GameDriver is a new app on its own data folder. Passing a kept folder back in reopens the
 * same player, so one test can switch between two players on the class's one server. Home and Open
 * wait an extra second after each scene change so that taps are not swallowed. In the friend test
 * the order matters: B's application must reach the server before A's app opens to approve it, and
 * A's approval must be saved before B's app checks its list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Friends (search, apply, approval, list, ranking, slot expansion) between two players on one server, and the profile
/// edit, driven through the footer and the header as a player would.</summary>
public class FriendTests : IClassFixture<GameServerFixture>
{
	/// <summary>
	/// The fixture is not read here. Being a class fixture keeps one server running for both tests,
	/// and both friends must be registered on it.
	/// </summary>
	public FriendTests(GameServerFixture server) { }

	/// <summary>
	/// Polls for up to ten seconds, because labels fill only after the server's answer is handled
	/// in the frame loop. It returns false on timeout, so the Assert.True around it fails.
	/// </summary>
	static bool Shows(GameDriver d, string path, string text) => d.Pump(10, () => GameDriver.Texts(path).Contains(text));

	/// <summary>Logs in to home and waits past the loader's touch lock.</summary>
	static void Home(GameDriver d)
	{
		d.LogInToHome();
		d.Pump(1);
	}

	/// <summary>Taps the way to a screen and waits past the loader's touch lock.</summary>
	static void Open(GameDriver d, string path, string scene)
	{
		d.Tap(path);
		d.WaitFor(scene);
		d.Pump(1);
	}

	[Fact]
	public void TwoPlayersBecomeFriendsBySearchApplyAndApprovalAndTheSlotsAreExpandedWithOrbs()
	{
		string a, b, pathA, pathB;
		// The first app only registers player A and keeps A's username and data folder. Disposing
		// ends the app but keeps the folder, so GameDriver(pathA) later comes back as A.
		using (var d = new GameDriver()) { Home(d); a = STPlayer.instance.playerData.username; pathA = d.DataPath; }
		using (var d = new GameDriver())
		{
			Home(d);
			(b, pathB) = (STPlayer.instance.playerData.username, d.DataPath);
			Open(d, "Root/FrontCanvas/Footer/Friend", STSceneNameConstants.STFRIEND_SCENE);
			d.Tap("Friend/Tabs/Search");
			// an id nobody has: a one-button answer, no application to confirm
			d.Type("Friend/SearchView/CLInputField", "99999999");
			d.Tap("Friend/SearchView/SearchButton");
			// After OK, no friend dialog may be active, which shows an unknown id never leads to
			// an application.
			d.Tap("NormalButton(Clone)[OK]");
			Assert.Null(EngineHost.FindActive("FriendDialogBodyPrefab(Clone)"));

			d.Type("Friend/SearchView/CLInputField", a);
			d.Tap("Friend/SearchView/SearchButton");
			Assert.True(Shows(d, "FriendDialogBodyPrefab(Clone)", a));
			// The friend dialog's second button, then OK on the answer that follows.
			d.Tap("NormalButton(Clone)#2");
			d.Tap("NormalButton(Clone)[OK]");
			d.Tap("Friend/Tabs/ApplyFor");
			Assert.True(Shows(d, "Friend/ApplyForListView", a));
		}
		using (var d = new GameDriver(pathA))
		{
			Home(d);
			// A's footer badge counts the single application that B sent.
			Assert.True(Shows(d, "Root/FrontCanvas/Footer/FriendBadgeView", "1"));
			Open(d, "Root/FrontCanvas/Footer/Friend", STSceneNameConstants.STFRIEND_SCENE);
			d.Tap("Friend/Tabs/ApplyFrom");
			d.Tap("FriendApplyFromIcon(Clone)/ApprovalButton");
			d.Tap("NormalButton(Clone)[OK]");
			d.Tap("Friend/Tabs/List");
			// "1/20" is one friend out of twenty slots.
			Assert.True(Shows(d, "Friend/CountLabel", "1/20"));
			Assert.Contains(b, GameDriver.Texts("Friend/FriendListView/ScrollView"));
			d.Tap("Friend/Tabs/Ranking");
			// Intersect drops duplicates, so a count of four means both names and both places are
			// shown somewhere under the ranking.
			Assert.True(d.Pump(10, () => GameDriver.Texts("Friend/RankingView/TotalScoreView").Intersect(new[] { a, b, "1st", "2nd" }).Count() == 4));

			d.Tap("Friend/Tabs/List");
			// The orb count is read before the expansion, so the header can be compared with it
			// afterwards.
			int orbs = STModelManager<STItemManager>.instance.GetItemCount((int)ItemType.ORB);
			d.Tap("Friend/FriendListView/ExpansionButton");
			d.Tap("PlusButton");
			d.Tap("NormalButton(Clone)[OK]");
			// One plus-tap raises the slots from 20 to 22 and costs 2 orbs, so the header must
			// show orbs - 2.
			Assert.True(Shows(d, "Friend/CountLabel", "1/22"));
			Assert.Contains((orbs - 2).ToString(), GameDriver.Texts("Root/FrontCanvas/Header/OrbCountLabel"));
		}
		using (var d = new GameDriver(pathB))
		{
			Home(d);
			Open(d, "Root/FrontCanvas/Footer/Friend", STSceneNameConstants.STFRIEND_SCENE);
			// B sees A in its own list, so the approval made on A's app reached B through the
			// server.
			Assert.True(Shows(d, "Friend/FriendListView/ScrollView", a));
			d.Tap("Friend/Tabs/Ranking");
			Assert.True(Shows(d, "Friend/RankingView/TotalScoreView", b));
		}
	}

	[Fact]
	public void ProfileEditsShowAndStayAfterARestartAndAnEmptyNicknameIsRefused()
	{
		using var d = new GameDriver();
		Home(d);
		Open(d, "Root/FrontCanvas/Header/ProfileButton/Button", STSceneNameConstants.STPROFILE_SCENE);
		d.Tap("EditNickNameButton");
		d.Type("InputTextDialogBodyPrefab(Clone)/InputField", "Alice");
		d.Tap("NormalButton(Clone)[OK]");
		Assert.True(Shows(d, "Profile/ProfileUIView/NicknameLabel", "Alice"));

		// the input dialog's minimum length keeps OK off: the dialog stays and nothing changes
		d.Tap("EditNickNameButton");
		// An empty nickname is typed on purpose to test the input dialog's minimum length.
		d.Type("InputTextDialogBodyPrefab(Clone)/InputField", "");
		d.Tap("NormalButton(Clone)[OK]");
		d.Pump(1);
		Assert.NotNull(EngineHost.FindActive("InputTextDialogBodyPrefab(Clone)"));
		// The dialog's first button takes the refused dialog away before the next edit opens its
		// own.
		d.Tap("NormalButton(Clone)#1");

		d.Tap("EditShortDiscriptionButton");
		d.Type("InputTextDialogBodyPrefab(Clone)/InputField", "Hello there");
		d.Tap("NormalButton(Clone)[OK]");
		d.Tap("EditIconButton");
		d.Tap("IconToggle(Clone)[Icon 2]");
		d.Tap("NormalButton(Clone)[OK]");
		d.Tap("EditHonoraryButton");
		d.Tap("HonoraryToggle(Clone)[Title 2]");
		d.Tap("NormalButton(Clone)[OK]");
		// The icon and title edits get time to be answered before the profile screen is left.
		d.Pump(2);
		d.Tap("Profile/ProfileUIView/BackButton");
		// The header's own label shows the new nickname, not just the profile screen.
		Assert.True(Shows(d, "Root/FrontCanvas/Header/UserDetailView/NicknameLabel", "Alice"));

		// The same data folder is used after the restart, so every value checked below must come
		// back from what was saved.
		d.Restart();
		Home(d);
		Open(d, "Root/FrontCanvas/Header/ProfileButton/Button", STSceneNameConstants.STPROFILE_SCENE);
		Assert.True(d.Pump(10, () => GameDriver.Texts("Profile/ProfileUIView").Intersect(new[] { "Alice", "Hello there", "Icon 2", "Title 2" }).Count() == 4));
	}
}
