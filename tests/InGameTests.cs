/// <summary>
/// Drives the built game end to end through GameRun: each test starts one or more processes on its
/// own temporary save, feeds taps, waits and `screen` captures, and asserts on labels, sprites and
/// popup names read back from the captured screens. Between starts, EditSave rewrites saved values
/// to stage a past state, such as hired part-timers, an old attendance day, or a bought box or
/// tool. Screen indexes count the `screen` commands of one run in order, so adding or removing a
/// command that captures a screen shifts every index after it. Most tests also require that the
/// output holds no `exception:` line.
/// </summary>
public class InGameTests
{
	/// <summary>
	/// GameRun.Pop with the tap command in front, so R plus a popup's name and button path taps
	/// that button.
	/// </summary>
	const string R = "tap PopupControl/POPUP_ROUTE/";

	// A box of 1000 takes ten taps, the reward shows after 1.6 s.
	static IEnumerable<string> Open(params string[] then)
	{
		// The screen is taken before the `then` commands, so every Open adds exactly one screen to
		// the run, and the 1.7 s wait leaves 0.1 s past the reveal.
		return Enumerable.Repeat(Box, 10).Concat(new[] { "wait 1.7", "screen" }).Concat(then);
	}

	[Fact]
	public void PayWhileAwayComesFirstThenTheNewDaysAttendance()
	{
		using (var game = new GameRun())
		{
			// A first start, ended by quit, writes the save that the edits below change.
			game.Start(Story, Attendance, "quit");
			// Two part-timers were hired a day ago, only the first with a bank account; the last attendance was long ago.
			game.EditSave<List<UserData.SaveJob>>("Job", jobs =>
			{
				jobs[0].Employ = jobs[0].BankOpen = jobs[1].Employ = true;
				jobs[0].JobStartTime = jobs[1].JobStartTime = DateTime.Now.AddDays(-1).ToString();
			});
			// Year 2000 puts the last attendance day in the past, so this start counts as a new
			// day and shows the attendance popup again after the pay.
			game.EditSave<Hashtable>("AttendanceDay", day => day["Year"] = "2000");
			// Screens: 0 at startup with the pay popup, 1 after its OK with the attendance popup,
			// 2 after that popup is closed.
			string run = game.Start("screen", R + "JoinGetBoxPopup/OkBtn", "screen", Attendance, "screen", "quit");
			Assert.Contains("popup: JoinGetBoxPopup", GameRun.Screen(run, 0));
			Assert.Equal("50", GameRun.Label(GameRun.Screen(run, 0), "PopupControl/POPUP_ROUTE/JoinGetBoxPopup/CashLabel"));
			// The coin count already reads 50 while the pay popup is open, so the pay is added
			// before OK is tapped.
			Assert.Equal("50", GameRun.Label(GameRun.Screen(run, 0), "SideBarSc/CoinCount"));
			Assert.Contains("popup: AttendancePopup", GameRun.Screen(run, 1));
			Assert.Equal("20", GameRun.Label(GameRun.Screen(run, 2), "SideBarSc/A_HeartCount"));
			// Checked over the whole output, so an exception line from any moment of the run fails
			// the test, not only one near a captured screen.
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void OnlyClosingTheStoryMarksItSeen()
	{
		using (var game = new GameRun())
		{
			// This start only looks and quits, leaving the story unclosed, so the next start shows
			// it again.
			Assert.Contains("popup: StroyPopup", game.Start("screen", "quit"));
			// Opened again from the options, closing it opens no second attendance on the same day.
			string run = game.Start("screen", Story, Attendance, "tap SideBarSc/OptionBtn", R + "OptionPopup/StoryBtn", Story, "screen", "quit");
			Assert.Contains("popup: StroyPopup", GameRun.Screen(run, 0));
			Assert.Contains("popup: none", GameRun.Screen(run, 1));
			// A third start shows no story, because the second start closed it.
			Assert.DoesNotContain("popup: StroyPopup", game.Start("screen", "quit"));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void TheNoticeShowsOnALaterStartUntilSnoozedForSevenDays()
	{
		using (var game = new GameRun())
		{
			game.Start(Story, Attendance, "quit");
			// This second start opens with the notice instead of the story and attendance, and
			// WeekBtn closes it.
			string run = game.Start("screen", R + "AdvertisingPopup/WeekBtn", "screen", "quit");
			Assert.Contains("popup: AdvertisingPopup", GameRun.Screen(run, 0));
			Assert.Contains("popup: none", GameRun.Screen(run, 1));
			// The third start, moments later, shows no popup, so WeekBtn also kept the notice from
			// coming back.
			Assert.Contains("popup: none", game.Start("screen", "quit"));
		}
	}

	[Fact]
	public void OpeningBoxesKeepsNewItemsSellsDuplicatesAndPaysAdsAndBoxCoins()
	{
		using (var game = new GameRun())
		{
			// Seven Opens give screens 0 to 6, each taken at a reveal, and the collection view is
			// the last screen; the second Open's CFBtn takes the ad, and the CFBtn taps of the
			// third and seventh fall inside its cooldown.
			string run = game.Start(Cmds(new[] { Story, Attendance },
				Open(R + "GetItemPopup/OKBtn"), Open(R + "GetItemPopup/CFBtn"), Open(R + "GetItemPopup/CFBtn", R + "GetItemPopup/OKBtn"),
				Open(R + "GetItemPopup/OKBtn"), Open(R + "GetItemPopup/OKBtn"), Open(R + "GetItemPopup/OKBtn"),
				Open(R + "SelectPopup/CFBtn", R + "SelectPopup/GoldBtn", "tap SideBarSc/CollectionBtn", "wait 2", "screen", "quit")));
			string dud = GameRun.Screen(run, 0), ad = GameRun.Screen(run, 1), afterAd = GameRun.Screen(run, 2);
			Assert.Equal("이 꽝이 자네 꽝인가?", GameRun.Label(dud, "PopupControl/POPUP_ROUTE/GetItemPopup/StateLabel"));
			Assert.Equal("x0", GameRun.Label(dud, "PopupControl/POPUP_ROUTE/GetItemPopup/GoldCount"));
			// Keeping the dud pays the box's ten coins only.
			Assert.Equal("10", GameRun.Label(ad, "SideBarSc/CoinCount"));
			Assert.Equal("꽃무늬 벽지", GameRun.Label(ad, "PopupControl/POPUP_ROUTE/GetItemPopup/ItemName"));
			Assert.Equal("x20", GameRun.Label(ad, "PopupControl/POPUP_ROUTE/GetItemPopup/CFCount"));
			// 40 = 10 for the first box, 10 for the second, and the ad's 20 shown as CFCount.
			Assert.Equal("40", GameRun.Label(afterAd, "SideBarSc/CoinCount"));
			// The item taken as an ad's coins was not kept: it comes again as new.
			Assert.Contains("popup: GetItemPopup", GameRun.Screen(run, 3));
			Assert.Equal("꽃무늬 벽지", GameRun.Label(GameRun.Screen(run, 3), "PopupControl/POPUP_ROUTE/GetItemPopup/ItemName"));
			// At ten coins a box, the five boxes after the ad take 40 to 90, so the final 100
			// means GoldBtn sold the duplicate for 10 and both CFBtn taps during the cooldown paid
			// nothing.
			string twice = GameRun.Screen(run, 6), end = GameRun.Screen(run, -1);
			Assert.Equal("하... 1개 있는데 또 나왔네...", GameRun.Label(twice, "PopupControl/POPUP_ROUTE/SelectPopup/StateLabel"));
			// The ad buttons tapped while the ad's cooldown ran did nothing.
			Assert.Equal("100", GameRun.Label(end, "SideBarSc/CoinCount"));
			Assert.Equal("1/1", GameRun.Label(end, "CollectionSc/CollectionGrid/2/Item_2/Count"));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void TheRewardRevealIsCoveredByTheBlockerUntilItsPopupShows()
	{
		using (var game = new GameRun())
		{
			// Block is tapped three times: before any box, right after the tenth tap while the
			// reveal runs, and 1.7 s later once the reward popup is up.
			string run = game.Start(Cmds(new[] { Story, Attendance, "tap SideBarSc/Block" }, Enumerable.Repeat(Box, 10),
				new[] { "tap SideBarSc/Block", "wait 1.7", "tap SideBarSc/Block", "quit" }));
			// Splitting at each echoed Block command leaves in taps[k] the game's answer to the
			// k-th Block tap, followed by the rest of the output.
			string[] taps = run.Split("> tap SideBarSc/Block\n").Skip(1).ToArray();
			Assert.StartsWith("tap: SideBarSc/Block is inactive", taps[0]);
			// Cut at the next echoed command so that only this tap's reply is checked; during the
			// reveal the blocker is active, so the reply has no inactive message.
			Assert.DoesNotContain("tap: SideBarSc/Block is inactive", taps[1].Split("> ")[0]);
			Assert.StartsWith("tap: SideBarSc/Block is inactive", taps[2]);
		}
	}

	[Fact]
	public void TheTwentiethBoxAsksForAReviewThatPaysTenHearts()
	{
		using (var game = new GameRun())
		{
			// Each Open taps GoldBtn on both the new-item popup and the duplicate popup, so
			// whichever one the drawn item brings is answered.
			string run = game.Start(Cmds(new[] { Story, Attendance },
				Enumerable.Range(0, 20).SelectMany(i => Open(R + "GetItemPopup/GoldBtn", R + "SelectPopup/GoldBtn")),
				new[] { "screen", R + "ReviewPopup/OKBtn", "screen", "wait 2", R + "ReviewPopup/OKBtn", "screen", R + "DefaultPopup/OKBtn", "screen", "quit" }));
			// Screen 19 is the twentieth box's reveal, taken before its popup is answered, so the
			// review has not appeared yet; it is up on screen 20, after that popup closes.
			Assert.DoesNotContain("popup: ReviewPopup", GameRun.Screen(run, 19));
			Assert.Contains("popup: ReviewPopup", GameRun.Screen(run, 20));
			// Its buttons answer only after two seconds.
			Assert.Contains("popup: ReviewPopup", GameRun.Screen(run, 21));
			// Still 10 hearts, because the OK tapped at once was ignored; after wait 2 the second
			// OK opens a link and pays, and screen 22 shows 20.
			Assert.Equal("10", GameRun.Label(GameRun.Screen(run, 21), "SideBarSc/A_HeartCount"));
			Assert.Contains("open url: ", run);
			Assert.Contains("popup: DefaultPopup", GameRun.Screen(run, 22));
			Assert.Equal("20", GameRun.Label(GameRun.Screen(run, 22), "SideBarSc/A_HeartCount"));
			Assert.Contains("popup: none", GameRun.Screen(run, 23));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void TheCoinBuffMakesTapsFiveFoldForTwentySecondsThenCoolsDown()
	{
		using (var game = new GameRun())
		{
			// Box counts: the buffed tap takes 10 to 5; after 20 s the buff is over and a tap
			// takes 1; the CFBtn during the cooldown gives another single tap; the third CFBtn,
			// 121 s after the first, buffs again, and the five-fold tap on 3 shows 0, not less.
			string run = game.Start(Story, Attendance, "tap GameSceneScript/CFBtn", Box, "screen", "wait 20", Box, "screen",
				"tap GameSceneScript/CFBtn", Box, "screen", "wait 101", "tap GameSceneScript/CFBtn", Box, "screen", "quit");
			Assert.Equal("5", GameRun.Label(GameRun.Screen(run, 0), "GameSceneScript/BoxCount"));
			Assert.Equal("4", GameRun.Label(GameRun.Screen(run, 1), "GameSceneScript/BoxCount"));
			// Tapped again during the cooldown: no ad, no buff.
			Assert.Equal("3", GameRun.Label(GameRun.Screen(run, 2), "GameSceneScript/BoxCount"));
			Assert.Equal("0", GameRun.Label(GameRun.Screen(run, 3), "GameSceneScript/BoxCount"));
			// Two ads for three CFBtn taps, because the tap during the cooldown showed none.
			Assert.Equal(2, run.Split("ad: rewarded ad shown, finished").Length - 1);
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void ACoinBuffCooldownGoesOnAtTheNextStartFromWhereItWas()
	{
		using (var game = new GameRun())
		{
			game.Start(Story, Attendance, "tap GameSceneScript/CFBtn", "wait 30", "quit");
			// The 30 s waited before quitting still count: after 95 s more the cooldown is over,
			// and CFBtn makes the next tap five-fold.
			string run = game.Start(Notice, "wait 95", "tap GameSceneScript/CFBtn", Box, "screen", "quit");
			// With a single screen in this run, the label is read from the whole output.
			Assert.Equal("5", GameRun.Label(run, "GameSceneScript/BoxCount"));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void TwelveCoinBuffsInTwoHoursEvenAfterAnAdRewardOnAFirstRun()
	{
		using (var game = new GameRun())
		{
			// The first box is kept and the second taken as an ad's coins; then come eleven buffs
			// 121 s apart, each past the cooldown, and a twelfth on a fresh box, captured as
			// screen 2.
			string run = game.Start(Cmds(new[] { Story, Attendance }, Open(R + "GetItemPopup/OKBtn"), Open(R + "GetItemPopup/CFBtn"),
				Enumerable.Range(0, 11).SelectMany(i => new[] { "tap GameSceneScript/CFBtn", "wait 121" }),
				new[] { "tap GameSceneScript/CFBtn", Box, "screen", "wait 121", "tap GameSceneScript/CFBtn", Box, "screen",
					"wait 7300", "tap GameSceneScript/CFBtn", Box, "screen", "quit" }));
			// The twelfth buff comes at 1331 s and the thirteenth tap at 1452 s; 7300 s later even
			// the twelfth is over two hours (7200 s) old, and the five-fold tap on 4 shows 0.
			Assert.Equal("5", GameRun.Label(GameRun.Screen(run, 2), "GameSceneScript/BoxCount"));
			// The thirteenth finds no slot left: the ad shows, the taps stay single.
			Assert.Equal("4", GameRun.Label(GameRun.Screen(run, 3), "GameSceneScript/BoxCount"));
			// Two hours on, the slots are free again and a five-fold tap empties the box.
			Assert.Equal("0", GameRun.Label(GameRun.Screen(run, 4), "GameSceneScript/BoxCount"));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void AutoTapRunsForTheHandLevelsTimeAndPausesForAPopup()
	{
		using (var game = new GameRun())
		{
			game.Start(Story, Attendance, "quit");
			// A wooden box of twenty taps, bought earlier.
			game.EditSave<Hashtable>("UsingBoxData", box => { box["BoxID"] = 1001; box["TouchCount"] = 20; });
			// Screens: 0 after 3.1 s of auto-tap, 1 after 5 s with the options open, 2 ten seconds
			// after they close, 3 five seconds after that.
			string run = game.Start(Notice, "tap GameSceneScript/AutoBtn", "wait 3.1", "screen", "tap SideBarSc/OptionBtn", "wait 5", "screen",
				R + "OptionPopup/BackBtn", "wait 10", "screen", "wait 5", "screen", "quit");
			// Three taps in the first 3.1 s take the box from 20 to 17.
			Assert.Equal("17", GameRun.Label(GameRun.Screen(run, 0), "GameSceneScript/BoxCount"));
			// The tap under way when the options opened still lands, then none until they close.
			Assert.Equal("16", GameRun.Label(GameRun.Screen(run, 1), "GameSceneScript/BoxCount"));
			Assert.Equal("10", GameRun.Label(GameRun.Screen(run, 2), "GameSceneScript/BoxCount"));
			// Ten taps in all (20 to 10) and none in the last five seconds, so the auto-tap has
			// stopped although the box still holds taps.
			Assert.Equal("10", GameRun.Label(GameRun.Screen(run, 3), "GameSceneScript/BoxCount"));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void AFullFeverGaugeOpensTheFeverBoxWhoseTapsPayOnOk()
	{
		using (var game = new GameRun())
		{
			// Gauge full after a thousand taps: 104 boxes here, as some critical taps empty a box sooner; the 20th asks for a review.
			string run = game.Start(Cmds(new[] { Story, Attendance, "tap GameSceneScript/FeverTouchIcon", "screen" },
				Enumerable.Range(0, 104).SelectMany(i => Enumerable.Repeat(Box, 10).Concat(new[] { "wait 1.7", R + "GetItemPopup/OKBtn", R + "SelectPopup/CollectionBtn" })
					.Concat(i == 19 ? new[] { "wait 2", R + "ReviewPopup/CancelBtn" } : new string[0])),
				new[] { "screen", "tap GameSceneScript/FeverTouchIcon", "screen" }, Enumerable.Repeat(Box, 55),
				// The fever box's ten seconds run in steps of 0.05 s that each take three 0.02 s frames.
				new[] { "screen", "wait 11", "screen", R + "FeverPopup/OKBtn", "screen", "quit" }));
			// Screen 0: tapping the fever icon while the gauge is still empty shows no fever box.
			Assert.DoesNotContain("FeverBox", GameRun.Screen(run, 0));
			// 104 boxes at ten coins each give 1,040, printed with a thousands separator.
			Assert.Equal("1,040", GameRun.Label(GameRun.Screen(run, 1), "SideBarSc/CoinCount"));
			Assert.Contains("sprite GameSceneScript/FeverBox = box_1008", GameRun.Screen(run, 2));
			// The fever box took 55 taps, and the bonus_50 sprite marks the bonus reached at
			// fifty.
			Assert.Equal("55", GameRun.Label(GameRun.Screen(run, 3), "GameSceneScript/FeverLevel"));
			Assert.Contains("sprite GameSceneScript/FontPos/BonusFont(Clone) = bonus_50", GameRun.Screen(run, 3));
			string popup = GameRun.Screen(run, 4);
			Assert.Equal("터치 : 55회", GameRun.Label(popup, "PopupControl/POPUP_ROUTE/FeverPopup/TouchCount"));
			// Twice the taps once a thousand coins were earned, plus the bonus at fifty taps.
			Assert.Equal("x 110 [0BC904](+50)", GameRun.Label(popup, "PopupControl/POPUP_ROUTE/FeverPopup/ResultCount"));
			// 1,040 + 110 + 50 = 1,200 once OK is tapped, and the normal box is back at ten taps.
			Assert.Equal("1,200", GameRun.Label(GameRun.Screen(run, 5), "SideBarSc/CoinCount"));
			Assert.Equal("10", GameRun.Label(GameRun.Screen(run, 5), "GameSceneScript/BoxCount"));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void WhatARunChangedIsThereAtTheNextStart()
	{
		using (var game = new GameRun())
		{
			game.Start(Story, Attendance, "quit");
			// A hammer of twenty uses, bought earlier, and a new day.
			game.EditSave<Hashtable>("UsingKitData", kit => { kit["KitID"] = 2001; kit["UseCount"] = 20; });
			// Year 2000 makes this start a new day, so its attendance popup comes first and pays
			// the day's hearts.
			game.EditSave<Hashtable>("AttendanceDay", day => day["Year"] = "2000");
			string run = game.Start(Cmds(new[] { Attendance },
				Enumerable.Range(0, 3).SelectMany(i => Enumerable.Repeat(Box, 10).Concat(new[] { "wait 1.7", R + "GetItemPopup/OKBtn", R + "SelectPopup/CollectionBtn" })),
				new[] { "tap GameSceneScript/HandUpgradeBtn", R + "AutoEnchantPopup/OKBtn", R + "AutoEnchantPopup/CancelBtn", Box, Box, "screen", "tap SideBarSc/CollectionBtn", "wait 2", "screen", "quit" }));
			// A second start that only closes the notice reads the same values back from the save.
			string next = game.Start(Notice, "screen", "tap SideBarSc/CollectionBtn", "wait 2", "screen", "quit");
			string before = GameRun.Screen(run, 0), after = GameRun.Screen(next, 0);
			// Three boxes' coins less the upgrade, the day's hearts, the box part-opened, the hammer part-used.
			string[] paths = { "SideBarSc/CoinCount", "SideBarSc/A_HeartCount", "GameSceneScript/BoxCount", "GameSceneScript/EquipHandCount" };
			// Coins 20 = three boxes at ten, less an upgrade that therefore cost ten; hearts 20 =
			// the first start's 10 plus this day's.
			Assert.Equal(new[] { "20", "20", "4", "4회" }, paths.Select(p => GameRun.Label(before, p)));
			// The same four values after the restart, so none of them was lost or reset.
			Assert.Equal(new[] { "20", "20", "4", "4회" }, paths.Select(p => GameRun.Label(after, p)));
			Assert.Equal("Lv.2", GameRun.Label(after, "GameSceneScript/HandUpgradeLv"));
			Assert.Contains("sprite GameSceneScript/HandImage = tool_2001", after);
			// The items kept: a chair, a stone and a feather.
			foreach (string screen in new[] { GameRun.Screen(run, 1), GameRun.Screen(next, 1) })
			{
				Assert.Equal("1/1", GameRun.Label(screen, "CollectionSc/CollectionGrid/1/Item_1/Count"));
				Assert.Equal("1/1", GameRun.Label(screen, "CollectionSc/CollectionGrid/2/Item_1/Count"));
				Assert.Equal("1/1", GameRun.Label(screen, "CollectionSc/CollectionGrid/2/Item_2/Count"));
			}
			Assert.DoesNotContain("exception:", run + next);
		}
	}
}
