/// <summary>
/// Tests for the options popup and what it reaches: switches, links, leaderboard, cloud save and
/// load, coupons, attendance and the tutorial. Each test replays command lists through
/// GameRun.Start and reads labels and sprites from the numbered screen dumps. Several tests call
/// Start more than once on one GameRun, so the second run checks what the first left in the save.
/// Command paths are built from the prefix constants below.
/// </summary>
public class OptionTests
{
	const string Options = "tap SideBarSc/OptionBtn";
	const string O = "tap PopupControl/POPUP_ROUTE/OptionPopup/";
	const string C = "PopupControl/POPUP_ROUTE/CouponPopup/";
	const string T = "tap PopupControl/POPUP_ROUTE/TutorialPopup/";
	const string Hearts = "SideBarSc/A_HeartCount";
	const string Coins = "SideBarSc/CoinCount";

	// Ten taps open the basic box; keeping the reward pays its 10 coins.
	static readonly string[] OpenBox = Enumerable.Repeat(Box, 10)
		.Concat(new[] { "wait 3", "tap PopupControl/POPUP_ROUTE/GetItemPopup/OKBtn", "wait 2" }).ToArray();

	[Fact]
	public void OptionsSwitchesAreSavedLinksPrintLeaderboardShowsScoresCreditsOpenAndClose()
	{
		using (var game = new GameRun())
		{
			// The Credit tap made before the options are ever opened must not answer. The second
			// pair of Credit taps checks that credits opened and then closed.
			string first = game.Start(Cmds(Story, Attendance, OpenBox, "tap MenuControl/Credit", Options,
				O + "Sound_On", O + "Effect_On", O + "PushSendBtn", "screen", O + "FacebookBtn", O + "CafeBtn", O + "ErrorBtn",
				O + "CreditBtn", "screen", "tap MenuControl/Credit", "tap MenuControl/Credit", "quit"));
			Assert.Contains("> tap MenuControl/Credit\ntap: MenuControl/Credit is inactive\n> tap SideBarSc/OptionBtn", first);
			string flipped = GameRun.Screen(first, 0);
			// Each switch flips to its off sprite after one tap.
			Assert.Contains("sprite PopupControl/POPUP_ROUTE/OptionPopup/Sound_On = sound_off", flipped);
			Assert.Contains("sprite PopupControl/POPUP_ROUTE/OptionPopup/Effect_On = sound_off", flipped);
			Assert.Contains("sprite PopupControl/POPUP_ROUTE/OptionPopup/PushSendBtn = sound_off", flipped);
			Assert.Contains("open url: http://www.facebook.com/examplestudio/", first);
			Assert.Contains("open url: http://cafe.naver.com/examplecafe", first);
			Assert.Contains("open url: mailto:support@studio.example?subject=EmailSubject&body=Message", first);
			Assert.Contains("popup: none", GameRun.Screen(first, 1));
			Assert.Contains("> tap MenuControl/Credit\n> tap MenuControl/Credit\ntap: MenuControl/Credit is inactive", first);
			Assert.DoesNotContain("exception:", first);

			// The switches are still off in the next run, so they were saved.
			string second = game.Start(Notice, Options, "screen", O + "StoryBtn", "screen", Story, Options, O + "ShowBtn",
				O + "GoogleLogOutBtn", O + "SaveBtn", "screen", "wait 5", "screen", "quit");
			Assert.Contains("sprite PopupControl/POPUP_ROUTE/OptionPopup/Sound_On = sound_off", GameRun.Screen(second, 0));
			Assert.Contains("sprite PopupControl/POPUP_ROUTE/OptionPopup/PushSendBtn = sound_off", GameRun.Screen(second, 0));
			Assert.Contains("popup: StroyPopup", GameRun.Screen(second, 1));
			// The leaderboard scores match the first run: one box opened, paying its 10 coins.
			Assert.Contains("play games: leaderboard\n  TOTAL_COIN = 10\n  TOTAL_IMPLEMENT = 0\n  TOTAL_OPENBOX = 1\n", second);
			Assert.Contains("play games: signed out", second);
			// Saving is refused in this run, and the message label is gone after five seconds.
			Assert.DoesNotContain("saved game written", second);
			Assert.Equal("인터넷 연결 후 시도해 주세요.", GameRun.Label(GameRun.Screen(second, 2), "PopupControl/POPUP_ROUTE/OptionPopup/SaveLabel"));
			Assert.Null(GameRun.Label(GameRun.Screen(second, 3), "PopupControl/POPUP_ROUTE/OptionPopup/SaveLabel"));
			Assert.DoesNotContain("exception:", second);
		}
	}

	[Fact]
	public void CloudLoadBringsTheCloudSavedProgressBackAfterTheSceneReloads()
	{
		using (GameRun game = Player())
		{
			// My Space's first phase reads the count of item 10011 through UserData.ItemDic; at Lv.400 one tap opens a box,
			// the first a new item, the second a duplicate that is traded for its coins.
			game.EditSave<Hashtable>("AutoLevelData", h => h["AutoLevel"] = 400);
			game.EditSave<List<UserData.SaveItemData>>("ItemData", l => l.First(i => i.ID == 10011).Count = 3);
			// The cloud save is written after the first box, before the duplicate from the second
			// box is traded for coins. Loading afterwards should undo that trade.
			string first = game.Start(Cmds(Notice, Options, O + "LoadBtn", "screen", O + "BackBtn", Box, "wait 3", "tap " + Pop + "GetItemPopup/OKBtn",
				Options, O + "SaveBtn", O + "BackBtn", Box, "wait 3", "tap " + Pop + "SelectPopup/GoldBtn", "wait 2", "screen", Options, O + "LoadBtn", "wait 1", "screen",
				Notice, "tap SideBarSc/MySpeace", "wait 2", "screen", "quit"));
			Assert.Contains("popup: OptionPopup", GameRun.Screen(first, 0));
			Assert.Contains("play games: saved game written", first);
			// 30 coins before the load and 10 after it: the load restores the saved total.
			Assert.Equal("30", GameRun.Label(GameRun.Screen(first, 1), Coins));
			Assert.Contains("play games: saved game read", first);
			Assert.Contains("popup: AdvertisingPopup", GameRun.Screen(first, 2));
			Assert.Equal("10", GameRun.Label(GameRun.Screen(first, 2), Coins));
			// 10011 still counts 3 after the scene reloads, so the item counts came back from the
			// save too.
			Assert.Equal("3/1", GameRun.Label(GameRun.Screen(first, 3), "MySpaceManagerSc/BuildSlot[0]/Count"));
			Assert.DoesNotContain("exception:", first);

			// A fresh run with no commands still shows 10 coins, so the loaded state was kept in
			// the save.
			string second = game.Start("screen", "quit");
			Assert.Equal("10", GameRun.Label(second, Coins));
		}
	}

	[Fact]
	public void CouponGrantsItsRewardOnceAndRefusesUsedUnknownAndEmptyCodes()
	{
		using (var game = new GameRun())
		{
			// The first OK is tapped with an empty code, and a repeat, a lower-case spelling and
			// three other reward types follow.
			string first = game.Start(Story, Attendance, Options, O + "CouponBtn", "tap " + C + "OkBtn", "screen",
				"type " + C + "CodeInput HEART100", "tap " + C + "OkBtn", "screen", "tap " + C + "GetItemPopupOkBtn",
				"type " + C + "CodeInput HEART100", "tap " + C + "OkBtn", "screen",
				"type " + C + "CodeInput heart100", "tap " + C + "OkBtn", "screen",
				"type " + C + "CodeInput EVENTBG", "tap " + C + "OkBtn", "screen",
				"type " + C + "CodeInput PROMOTE1", "tap " + C + "OkBtn", "screen",
				"type " + C + "CodeInput TOOL2001", "tap " + C + "OkBtn", "screen", "quit");
			Assert.Equal("없는 쿠폰 코드 입니다.", GameRun.Label(GameRun.Screen(first, 0), C + "ResultLael"));
			string granted = GameRun.Screen(first, 1);
			Assert.Null(GameRun.Label(granted, C + "ResultLael"));
			Assert.Equal("하트석 100", GameRun.Label(granted, C + "ItemLabel"));
			// 10 hearts plus the coupon's 100.
			Assert.Equal("110", GameRun.Label(granted, Hearts));
			Assert.Equal("사용한 쿠폰 코드 입니다.", GameRun.Label(GameRun.Screen(first, 2), C + "ResultLael"));
			Assert.Equal("110", GameRun.Label(GameRun.Screen(first, 2), Hearts));
			// The lower-case code counts as unknown, so codes must match exactly.
			Assert.Equal("없는 쿠폰 코드 입니다.", GameRun.Label(GameRun.Screen(first, 3), C + "ResultLael"));
			Assert.Contains("sprite BackgroundSc/BG = bg_event_01", GameRun.Screen(first, 4));
			Assert.Contains("sprite " + C + "ItemImage = pitem_7012", GameRun.Screen(first, 5));
			// A tool is equipped.
			Assert.Equal("망치", GameRun.Label(GameRun.Screen(first, 6), C + "ItemLabel"));
			// The tool comes with 20 uses.
			Assert.Equal("20회", GameRun.Label(GameRun.Screen(first, 6), "GameSceneScript/EquipHandCount"));
			Assert.DoesNotContain("exception:", first);

			string second = game.Start(Notice, Options, O + "CouponBtn", "type " + C + "CodeInput HEART100", "tap " + C + "OkBtn", "screen", "quit");
			// The used code is still refused in a new run, so used codes are kept in the save.
			Assert.Equal("사용한 쿠폰 코드 입니다.", GameRun.Label(second, C + "ResultLael"));
			Assert.Equal("110", GameRun.Label(second, Hearts));
		}
	}

	[Fact]
	public void AttendanceGrantsTheNewDaysRewardWrapsAfterTheSeventhAndOnlyShowsFromTheOptions()
	{
		using (var game = new GameRun())
		{
			string first = game.Start(Story, "screen", Attendance, "quit");
			// A new player has 10 hearts after the first day's attendance.
			Assert.Equal("10", GameRun.Label(first, Hearts));

			// With five days already counted, the next start is the sixth day.
			game.EditSave<Hashtable>("AttendanceDay", t => { t["Day"] = "0"; t["DayNum"] = 5; });
			string sixth = game.Start("screen", Attendance, Options, O + "AttendanceBtn", "screen", Attendance, "screen", "quit");
			Assert.Contains("popup: AttendancePopup", GameRun.Screen(sixth, 0));
			Assert.Equal("하트석 30", GameRun.Label(GameRun.Screen(sixth, 0), "PopupControl/POPUP_ROUTE/AttendancePopup/Day[5]/ItemName"));
			// The sixth day pays 30 hearts, 10 + 30 = 40.
			Assert.Equal("40", GameRun.Label(GameRun.Screen(sixth, 0), Hearts));
			Assert.Contains("popup: AttendancePopup", GameRun.Screen(sixth, 1));
			// Opening the popup again from the options shows it without paying a second time.
			Assert.Equal("40", GameRun.Label(GameRun.Screen(sixth, 1), Hearts));
			Assert.Contains("popup: none", GameRun.Screen(sixth, 2));
			Assert.DoesNotContain("exception:", sixth);

			// After the seventh day the count goes back to day one, and its reward takes hearts
			// from 40 to 50.
			game.EditSave<Hashtable>("AttendanceDay", t => { t["Day"] = "0"; t["DayNum"] = 7; });
			string wrapped = game.Start("screen", "quit");
			Assert.Contains("popup: AttendancePopup", wrapped);
			Assert.Equal("50", GameRun.Label(wrapped, Hearts));
		}
	}

	[Fact]
	public void TutorialArrowsStopAtBothEndsAndClosingOpensTheNoticeUnlessSnoozed()
	{
		using (var game = new GameRun())
		{
			// ArrowL is tapped on the first page and ArrowR seven times across seven pages, so
			// both ends are pressed past. WeekBtn snoozes the notice before the tutorial is closed
			// a second time.
			string run = game.Start(Cmds(Story, Attendance, Options, O + "TutorialBtn", T + "ArrowL", "screen",
				Enumerable.Repeat(T + "ArrowR", 7).ToArray(), "screen", T + "ArrowL", "screen", T + "BackBtn", "screen",
				"tap PopupControl/POPUP_ROUTE/AdvertisingPopup/WeekBtn", Options, O + "TutorialBtn", T + "BackBtn", "screen", "quit"));
			const string Page = "PopupControl/POPUP_ROUTE/TutorialPopup/PageLabel";
			Assert.Equal("1/7", GameRun.Label(GameRun.Screen(run, 0), Page));
			Assert.Contains("sprite PopupControl/POPUP_ROUTE/TutorialPopup/tSp = tutorial_01", GameRun.Screen(run, 0));
			// Only six of the seven right taps can move, and the page stops at 7/7.
			Assert.Equal("7/7", GameRun.Label(GameRun.Screen(run, 1), Page));
			Assert.Contains("sprite PopupControl/POPUP_ROUTE/TutorialPopup/tSp = tutorial_07", GameRun.Screen(run, 1));
			Assert.Equal("6/7", GameRun.Label(GameRun.Screen(run, 2), Page));
			Assert.Contains("popup: AdvertisingPopup", GameRun.Screen(run, 3));
			Assert.Contains("popup: none", GameRun.Screen(run, 4));
			Assert.DoesNotContain("exception:", run);
		}
	}
}
