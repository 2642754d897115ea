/// <summary>
/// Runs the game through GameRun with scripted command lists and checks the returned text, using
/// Screen to pick a screen dump by index and Label to read a label by path. The first test starts
/// twice on one GameRun, so the second start sees what the first left behind.
/// </summary>
public class StartTests
{
	[Fact]
	public void FirstStartSetsUpANewPlayerAndTheNextStartLoadsIt()
	{
		using (var game = new GameRun())
		{
			// Screen 0 is taken before Story and Attendance, and screen 1 after them.
			string first = game.Start("screen", Story, Attendance, "screen", "quit");
			Assert.Contains("popup: StroyPopup", GameRun.Screen(first, 0));
			Assert.Equal("10", GameRun.Label(GameRun.Screen(first, 0), "GameSceneScript/BoxCount"));
			Assert.Equal("10", GameRun.Label(GameRun.Screen(first, 1), "SideBarSc/A_HeartCount"));
			Assert.DoesNotContain("exception:", first);

			// This is the same GameRun, so the story popup must not show again.
			string second = game.Start("screen", "quit");
			Assert.DoesNotContain("popup: StroyPopup", second);
			Assert.Equal("10", GameRun.Label(second, "SideBarSc/A_HeartCount"));
			Assert.Equal("Lv.1", GameRun.Label(second, "GameSceneScript/HandUpgradeLv"));
		}
	}

	[Fact]
	public void TappingTheBoxLowersItsCountAndOpeningItHandsOutAReward()
	{
		using (var game = new GameRun())
		{
			// Three Box taps take the count from 10 to 7. Seven more make ten, and after wait 3
			// the reward popup is expected.
			string taps = game.Start(new[] { Story, Attendance, Box, Box, Box, "screen" }
				.Concat(Enumerable.Repeat(Box, 7)).Concat(new[] { "wait 3", "screen", "quit" }).ToArray());
			Assert.Equal("7", GameRun.Label(GameRun.Screen(taps, 0), "GameSceneScript/BoxCount"));
			Assert.Contains("popup: GetItemPopup", GameRun.Screen(taps, 1));
			Assert.NotNull(GameRun.Label(GameRun.Screen(taps, 1), "PopupControl/POPUP_ROUTE/GetItemPopup/ItemName"));
			Assert.DoesNotContain("exception:", taps);
		}
	}
}
