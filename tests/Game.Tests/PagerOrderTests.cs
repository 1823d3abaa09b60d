using CLViews;
using UnityEngine;
using UnityEngine.UI.Extensions;
using Xunit;

// Needs: CLBasePager/CLHorizontalPagerView (src/CLViews) in the build; the plug-in stand-in HorizontalScrollSnap (stubs/Plugins/UIExtensions); EngineHost.
// Uses the process-wide EngineHost, so it sits in a non-parallel collection.
[Collection("EngineHost")]
public class PagerOrderTests
{
	static CLHorizontalPagerView MakePager(int pages)
	{
		EngineHost.Reset();
		GameObject go = new GameObject("Pager");
		HorizontalScrollSnap snap = go.AddComponent<HorizontalScrollSnap>();
		CLHorizontalPagerView pager = go.AddComponent<CLHorizontalPagerView>();
		pager.scrollSnap = snap;
		for (int i = 0; i < pages; i++) pager.AddChild(new GameObject("p" + i));
		EngineHost.RunFrames(1);
		return pager;
	}

	[Fact]
	public void SetChildOrderClampsBothIndicesAndShiftsTheCurrentPage()
	{
		CLHorizontalPagerView pager = MakePager(4);
		pager.SetCurrentPage(2);
		Assert.Equal(2, pager.GetCurrentPage());
		Assert.Equal(0, pager.GetPreviousPage());

		pager.SetChildOrder(7, -2); // clamped to (3, 0): the last page moves to the front

		Assert.Equal("p3", pager.scrollSnap._screensContainer.GetChild(0).name);
		Assert.Equal(3, pager.GetCurrentPage());
	}

	[Fact]
	public void RotatingFirstToLastThenNextShowsTheFollowingPageAtTheSameIndex()
	{
		CLHorizontalPagerView pager = MakePager(3);
		Assert.Equal(0, pager.GetCurrentPage());

		pager.SetFirstObjectToLast(); // what the slide banner does every 7 s
		pager.NextPage();

		Assert.Equal(0, pager.GetCurrentPage());
		Assert.Equal("p1", pager.scrollSnap._screensContainer.GetChild(0).name);
		Assert.Equal("p0", pager.scrollSnap._screensContainer.GetChild(2).name);
	}

	[Fact]
	public void SettingTheCurrentPageOutOfRangeKeepsThePage()
	{
		CLHorizontalPagerView pager = MakePager(2);
		pager.SetCurrentPage(1);
		pager.SetCurrentPage(2);
		Assert.Equal(1, pager.GetCurrentPage());
	}
}
