// The side bar's screens: Promote, Part-timers, Missions.
public class ScreenTests
{
	/// <summary>
	/// Confirms the part-timer buy popup; each tap on a hire or level-up button in these tests is
	/// followed by it.
	/// </summary>
	const string Ok = "tap PopupControl/POPUP_ROUTE/JobBuyPopup/OkBtn";
	/// <summary>
	/// Row path prefixes in the Missions screen: MissionObj[0] holds the daily rows and
	/// MissionObj[1] the feat rows. Only the tab on show has labels in a screen dump, so a row of
	/// the other tab reads as null.
	/// </summary>
	const string Daily = "MissionSc/MissionObj[0]/OneDayScrollGrid/";
	const string Feats = "MissionSc/MissionObj[1]/FeatScrollGrid/";

	// Part-timer `id` hired and at work since `ago` before now.
	static void Hired(GameRun game, int id, TimeSpan ago)
	{
		// First throws when the save has no part-timer with that ID, which fails the test. The
		// start is now minus ago, written as text by DateTime.ToString. For example, ago = 100 s
		// sets the start 100 s before now.
		game.EditSave<List<UserData.SaveJob>>("Job", jobs =>
		{
			UserData.SaveJob job = jobs.First(j => j.ID == id);
			job.Employ = true;
			job.JobStartTime = (DateTime.Now - ago).ToString();
		});
	}

	static int Notification(string output)
	{
		// Reads the delay in seconds from the first reminder line in the output. When no line
		// matches, the group is empty and int.Parse throws, which fails the test.
		return int.Parse(Regex.Match(output, @"notification scheduled: .* \| in (\d+) s").Groups[1].Value);
	}

	[Fact]
	public void PromoteTapsLevelUpForCoinsHandOutAnItemThatGoesInItsSlot()
	{
		using (GameRun game = Player())
		{
			// 700 coins cover the x400 level-up price, and 700 − 400 leaves the 300 that the side
			// bar shows afterwards.
			game.Money(700, 10);
			// Box 0 is at level 4 with 39 touches, so the single Box tap before the second screen
			// brings it to the full 40/40.
			game.EditSave<List<UserData.SaveBoxLevel>>("BoxLavel", b => { b[0].BoxLevel = 4; b[0].TouchCount = 39; });
			// Screens in order: 0 at level 4, 1 with full experience, 2 after the level-up with
			// its item popup, and 3 after picking item 7000 and tapping slot 1 and then slot 0.
			string run = game.Start(Notice, "tap SideBarSc/PromoteBtn", "wait 2", "tap PromoteSc/ItemBtn", "wait 1", "screen",
				"tap PromoteSc/ItemBtn", Box, "screen", "tap GameSceneScript/PromoteLavelBtn", "screen",
				"tap PopupControl/POPUP_ROUTE/PromoteItemPopup/OkBtn", "tap PromoteSc/ItemBtn", "wait 1",
				"tap PromoteSc/BoxItemGrid/7000", "tap GameSceneScript/PromoteEquipSlotList[1]",
				"tap GameSceneScript/PromoteEquipSlotList[0]", "screen", "quit");
			string lv4 = GameRun.Screen(run, 0), full = GameRun.Screen(run, 1), up = GameRun.Screen(run, 2), slots = GameRun.Screen(run, 3);
			Assert.Equal("Lv.4", GameRun.Label(lv4, "GameSceneScript/Promote_Level"));
			Assert.Equal("1.00%", GameRun.Label(lv4, "PromoteSc/Info/bTouchCount"));
			Assert.Equal("40/40", GameRun.Label(full, "GameSceneScript/PromoteExp/Exp/Label"));
			Assert.Equal("x400", GameRun.Label(full, "GameSceneScript/PromoteLavelBtn/Label_on"));
			Assert.Contains("popup: PromoteItemPopup", up);
			Assert.Equal("작은 리본", GameRun.Label(up, "PopupControl/POPUP_ROUTE/PromoteItemPopup/Name"));
			Assert.Equal("300", GameRun.Label(up, "SideBarSc/CoinCount"));
			Assert.Equal("Lv.5", GameRun.Label(up, "GameSceneScript/Promote_Level"));
			Assert.Equal("0/50", GameRun.Label(up, "GameSceneScript/PromoteExp/Exp/Label"));
			Assert.Equal("Lv.10", GameRun.Label(up, "PromoteSc/Next/Level"));
			// 2.00% on the last screen, against the 1.00% shown at level 4.
			Assert.Equal("2.00%", GameRun.Label(slots, "PromoteSc/Info/bTouchCount"));
			Assert.Contains("sprite GameSceneScript/PromoteEquipSlotList[0]/Item = pitem_7000", slots);
			Assert.Contains("sprite GameSceneScript/BoxPromoteImage[0] = pitem_7000", slots);
			// Slot 1 is tapped first but stays empty. The item lands only in slot 0 and also shows
			// on the box image.
			Assert.DoesNotContain("PromoteEquipSlotList[1]/Item", slots);
			Assert.DoesNotContain("exception:", run);

			// A fresh start still shows the item on the box, so it was saved. Tapping its slot
			// then clears both the slot and the box image.
			string next = game.Start(Notice, "tap SideBarSc/PromoteBtn", "wait 2", "tap PromoteSc/ItemBtn", "wait 1", "screen",
				"tap GameSceneScript/PromoteEquipSlotList[0]", "screen", "quit");
			Assert.Contains("sprite GameSceneScript/BoxPromoteImage[0] = pitem_7000", GameRun.Screen(next, 0));
			Assert.DoesNotContain("BoxPromoteImage[0]", GameRun.Screen(next, 1));
			Assert.DoesNotContain("PromoteEquipSlotList[0]/Item", GameRun.Screen(next, 1));
			Assert.DoesNotContain("exception:", next);
		}
	}

	[Fact]
	public void PromoteLevelUpNeedsFullExperienceAndEnoughCoins()
	{
		using (GameRun game = Player())
		{
			// 399 coins is one short of the 400 price, and 38 of 40 touches means the first tap on
			// the level button comes before experience is full, so its collider is off.
			game.Money(399, 10);
			game.EditSave<List<UserData.SaveBoxLevel>>("BoxLavel", b => { b[0].BoxLevel = 4; b[0].TouchCount = 38; });
			// A box bought with coins in the shop first: the shortage is still said in coins.
			string run = game.Start(Notice, "tap SideBarSc/PromoteBtn", "wait 2", "tap GameSceneScript/PromoteLavelBtn",
				Box, Box, Box, "tap SideBarSc/ShopBtn", "wait 2", "tap ShopSc/TapWindow[0]/ScrollView/Center/001/Btn/1001",
				"tap " + Pop + "BuyPopup/OkBtn", "tap SideBarSc/BackBtn", "wait 2", "tap SideBarSc/PromoteBtn", "wait 2",
				"tap GameSceneScript/PromoteLavelBtn", "screen", "quit");
			// Three Box taps from 38 still read 40/40, because experience stops at the full mark.
			Assert.Contains("PromoteLavelBtn has its collider disabled", run);
			string screen = GameRun.Screen(run, 0);
			Assert.Contains("popup: ExceptionPopup", screen);
			Assert.Equal("40/40", GameRun.Label(screen, "GameSceneScript/PromoteExp/Exp/Label"));
			Assert.Equal("Lv.4", GameRun.Label(screen, "GameSceneScript/Promote_Level"));
			// The shop box costs 100 coins, so 399 − 100 = 299. That is still under 400, so the
			// level-up tap shows the coin shortage and the level stays at 4.
			Assert.Equal("299", GameRun.Label(screen, "SideBarSc/CoinCount"));
			Assert.Equal("보유중인 코인 부족해요. 코인을 조금 더 모아 오세요.", GameRun.Label(screen, Pop + "ExceptionPopup/InfoText"));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void PartTimersAreHiredLevelledUpPaidAndBankedWithAReminderOnQuit()
	{
		using (GameRun game = Player())
		{
			// The hires and the level-up bring 1600 coins and 30 hearts down to 0 and 10. The last
			// hire, part-timer 2, therefore fails with the shortage popup, and its button still
			// offers a hire.
			game.Money(1600, 30);
			// The screen is closed and opened again while the first hire's sign still turns.
			string run = game.Start(Notice, "tap SideBarSc/JobBtn", "wait 2", "tap JobSc/Job[0]/Info/1", Ok,
				"tap SideBarSc/BackBtn", "wait 2", "tap SideBarSc/JobBtn", "wait 2", "tap JobSc/Job[2]/Info/3", Ok, "wait 5",
				"tap JobSc/Job[0]/Info/1", "tap JobSc/Job[0]/1", Ok, "tap JobSc/Job[1]/Info/2", Ok, "screen", "quit");
			string screen = GameRun.Screen(run, 0);
			Assert.Contains("popup: ExceptionPopup", screen);
			Assert.Equal("0", GameRun.Label(screen, "SideBarSc/CoinCount"));
			Assert.Equal("10", GameRun.Label(screen, "SideBarSc/A_HeartCount"));
			Assert.Equal("Lv.2", GameRun.Label(screen, "JobSc/Job[0]/Info/Lv"));
			Assert.Equal("100", GameRun.Label(screen, "JobSc/Job[0]/Info/MaxGetBox"));
			Assert.Contains("sprite JobSc/Job[0]/1/Sprite = bankbook_on", screen);
			Assert.Equal("레벨업", GameRun.Label(screen, "JobSc/Job[2]/Info/3/OnLabel"));
			Assert.Equal("고용", GameRun.Label(screen, "JobSc/Job[1]/Info/2/OnLabel"));
			// Quitting schedules a reminder for between 280 and 300 s ahead.
			Assert.InRange(Notification(run), 280, 300);
			Assert.DoesNotContain("exception:", run);

			// Part-timer 1 has been at work for 1000 s, enough to reach its 100 cap. Part-timer 3
			// has been at work for 95 s.
			game.EditSave<List<UserData.SaveJob>>("Job", jobs =>
			{
				jobs[0].JobStartTime = DateTime.Now.AddSeconds(-1000).ToString();
				jobs[2].JobStartTime = DateTime.Now.AddSeconds(-95).ToString();
			});
			// With PushKey set to 0, the test expects this run's quit to schedule no reminder.
			game.EditSave<Hashtable>("UserPushKey", t => t["PushKey"] = 0);
			string back = game.Start("screen", "tap PopupControl/POPUP_ROUTE/JoinGetBoxPopup/OkBtn", "tap SideBarSc/JobBtn", "wait 2",
				"tap JobSc/Job[2]", "screen", "quit");
			// At start the game offers the coins earned while away in JoinGetBoxPopup: 100,
			// part-timer 1's cap. Collecting part-timer 3 then adds x60, so the balance is 100 +
			// 60 = 160.
			Assert.Contains("popup: JoinGetBoxPopup", GameRun.Screen(back, 0));
			Assert.Equal("100", GameRun.Label(GameRun.Screen(back, 0), "PopupControl/POPUP_ROUTE/JoinGetBoxPopup/CashLabel"));
			Assert.Equal("x60", GameRun.Label(GameRun.Screen(back, 1), "JobSc/Job[2]/GetBoxAni/GetBox"));
			Assert.Equal("160", GameRun.Label(GameRun.Screen(back, 1), "SideBarSc/CoinCount"));
			Assert.DoesNotContain("notification scheduled", back);
			Assert.DoesNotContain("exception:", back);
		}
	}

	// A day away counts 24 hours, in the pay and in the reminder as on the part-timer's own clock
	// (part-timer 4 fills its 500 coins in 30 hours).
	[Fact]
	public void ADayAwayCountsTwentyFourHours()
	{
		using (GameRun game = Player())
		{
			// One day against a 30-hour fill leaves 6 hours, which is 21600 s, so the reminder
			// falls in 21500–21600 s.
			Hired(game, 4, TimeSpan.FromDays(1));
			string run = game.Start("quit");
			Assert.InRange(Notification(run), 21500, 21600);

			// At 30 hours the 500 is exactly full, so collecting shows x500 and a 500 coin
			// balance.
			Hired(game, 4, TimeSpan.FromHours(30));
			string paid = game.Start(Notice, "tap SideBarSc/JobBtn", "wait 2", "tap JobSc/Job[3]", "screen", "quit");
			Assert.Equal("x500", GameRun.Label(GameRun.Screen(paid, 0), "JobSc/Job[3]/GetBoxAni/GetBox"));
			Assert.Equal("500", GameRun.Label(GameRun.Screen(paid, 0), "SideBarSc/CoinCount"));
		}
	}

	[Fact]
	public void MissionsShowTheProgressOfPlayAndPayTheirReward()
	{
		// A new GameRun with no prepared save, so the story and attendance popups come first.
		using (var game = new GameRun())
		{
			// After ten Box taps and a gold reward, the box-opening daily reads 1/10 and the
			// reward-change daily reads 1/5.
			string first = game.Start(new[] { Story, Attendance }.Concat(Enumerable.Repeat(Box, 10)).Concat(new[] { "wait 3",
				"tap PopupControl/POPUP_ROUTE/GetItemPopup/GoldBtn", "tap SideBarSc/MissionBtn", "wait 2", "screen",
				"tap MissionSc/TopBtn[1]", "screen", "quit" }).ToArray());
			Assert.Equal("상자 열기 [FFC800](1/10)", GameRun.Label(GameRun.Screen(first, 0), Daily + "110001/label"));
			Assert.Equal("보상 바꾸기 [FFC800](1/5)", GameRun.Label(GameRun.Screen(first, 0), Daily + "110003/label"));
			// Null, because the feat rows are absent while the daily tab is on show; after
			// switching with TopBtn[1], the daily rows are absent instead.
			Assert.Null(GameRun.Label(GameRun.Screen(first, 0), Feats + "11_110009/label"));
			Assert.Equal("상자 열기 [FFC800](1/10)", GameRun.Label(GameRun.Screen(first, 1), Feats + "11_110009/label"));
			Assert.Null(GameRun.Label(GameRun.Screen(first, 1), Daily + "110001/label"));

			// 600 coins pay for hiring and levelling part-timer 1, which leaves the 0 checked
			// below.
			game.Money(600, 10);
			// A save from before the last daily was added: the load appends it from the table.
			game.EditSave<List<MissionData>>("Mission", m => m[0].OneDayMission.RemoveAt(7));
			string second = game.Start(Notice, "tap SideBarSc/JobBtn", "wait 2", "tap JobSc/Job[0]/Info/1", Ok, "wait 5",
				"tap JobSc/Job[0]/Info/1", "tap SideBarSc/MissionBtn", "wait 2", "tap MissionSc/TopBtn[1]", "screen",
				"tap " + Feats + "16_110014/Type1Btn", "screen", "quit");
			// The part-timer level feat reads 2/2. Claiming it pays 100 coins and moves the target
			// to 5.
			Assert.Equal("알바생 레벨 [FFC800](2/2)", GameRun.Label(GameRun.Screen(second, 0), Feats + "16_110014/label"));
			Assert.Equal("0", GameRun.Label(GameRun.Screen(second, 0), "SideBarSc/CoinCount"));
			Assert.Equal("알바생 레벨 [FFC800](2/5)", GameRun.Label(GameRun.Screen(second, 1), Feats + "16_110014/label"));
			Assert.Equal("100", GameRun.Label(GameRun.Screen(second, 1), "SideBarSc/CoinCount"));
			Assert.DoesNotContain("exception:", first + second);
		}
	}

	[Fact]
	public void DailyRewardsPayOnceTheClearAllCountsTheOthersAndANewDayResetsThem()
	{
		using (GameRun game = Player())
		{
			// The first four dailies are set done and claimed, and daily 6 gets 2 of its 3 counts.
			// Collecting from part-timer 1, hired 100 s ago, supplies the third.
			game.EditSave<List<MissionData>>("Mission", m =>
			{
				for (int i = 0; i < 4; i++)
				{
					MissionData.INDEMNIFY done = m[0].OneDayMission[i].Indemnify[0];
					done.AccrueCount = done.ClearCount;
					done.Clear = done.GetItem = true;
				}
				m[0].OneDayMission[6].Indemnify[0].AccrueCount = 2;
			});
			Hired(game, 1, TimeSpan.FromSeconds(100));
			// Daily 110006 is claimed, then the clear-all 110007, then 110006 again. The second
			// tap on 110006 must pay nothing.
			string run = game.Start(Notice, "tap SideBarSc/JobBtn", "wait 2", "tap JobSc/Job[0]", "tap SideBarSc/MissionBtn",
				"wait 2", "screen", "tap " + Daily + "110006/Type1Btn", "tap " + Daily + "110007/Type2Btn",
				"tap " + Daily + "110006/Type1Btn", "screen", "quit");
			string before = GameRun.Screen(run, 0), after = GameRun.Screen(run, 1);
			Assert.Equal("알바 코인 받기 [FFC800](3/3)", GameRun.Label(before, Daily + "110006/label"));
			// The clear-all counts claimed dailies. The four set as claimed give 4/5, and claiming
			// 110006 makes 5/5. Both rows are greyed once paid.
			Assert.Equal("일일 미션 5개 완료 [FFC800](4/5)", GameRun.Label(before, Daily + "110007/label"));
			Assert.Equal("[9E9E9E]알바 코인 받기 (3/3)", GameRun.Label(after, Daily + "110006/label"));
			Assert.Equal("[9E9E9E]일일 미션 5개 완료 (5/5)", GameRun.Label(after, Daily + "110007/label"));
			Assert.Equal("350", GameRun.Label(after, "SideBarSc/CoinCount"));
			Assert.Equal("20", GameRun.Label(after, "SideBarSc/A_HeartCount"));

			// Moving the attendance day and every daily's date to yesterday makes the next start a
			// new day: attendance pops up and the daily counts are back to 0.
			DateTime yesterday = DateTime.Now.AddDays(-1);
			game.EditSave<Hashtable>("AttendanceDay", t => { t["Year"] = yesterday.Year.ToString(); t["Month"] = yesterday.Month.ToString(); t["Day"] = yesterday.Day.ToString(); });
			game.EditSave<List<MissionData>>("Mission", m => m[0].OneDayMission.ForEach(d => { d.Year = yesterday.Year.ToString(); d.Month = yesterday.Month.ToString(); d.Day = yesterday.Day.ToString(); }));
			string next = game.Start("screen", Attendance, "tap SideBarSc/MissionBtn", "wait 2", "screen", "quit");
			Assert.Contains("popup: AttendancePopup", GameRun.Screen(next, 0));
			Assert.Equal("알바 코인 받기 [FFC800](0/3)", GameRun.Label(GameRun.Screen(next, 1), Daily + "110006/label"));
			Assert.Equal("일일 미션 5개 완료 [FFC800](0/5)", GameRun.Label(GameRun.Screen(next, 1), Daily + "110007/label"));
			Assert.Equal("상자 구매하기 [FFC800](0/1)", GameRun.Label(GameRun.Screen(next, 1), Daily + "110000/label"));
			Assert.DoesNotContain("exception:", run + next);
		}
	}
}
