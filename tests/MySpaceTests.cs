/// <summary>
/// Tests for the Collection screen and My Space, run against scripted game sessions. Each test
/// builds a save with Player (hand level, item counts, coins, hearts), adjusts further save keys
/// through EditSave, then replays one command list through Start. It checks labels and sprites in
/// the screen dumps that the list asked for, and reads saved values back with Saved. Command paths
/// are put together from the constants below, so a renamed scene object has to be changed here
/// once. Every test also asserts that the run printed no exception.
/// </summary>
public class MySpaceTests
{
	const string Open = "tap SideBarSc/MySpeace";
	const string M = "MySpaceManagerSc/";
	const string Commit = "PopupControl/POPUP_ROUTE/ImmediateCommitPopup/";
	const string Slot = "tap MySpaceManagerSc/SpaceGrid/SpacePrefab(Clone)#";
	const string BgSlot = "tap MySpaceManagerSc/SpaceBgGrid/SpaceBgPrefab(Clone)#";
	const string Grid = "CollectionSc/CollectionGrid/";

	// A player past the first start, with the hand level, items ("ID=count,..."), coins and hearts given.
	static GameRun Player(int level, string items, int coins = 0, int hearts = 10)
	{
		GameRun game = GameRun.Player(coins, hearts);
		game.EditSave<Hashtable>("AutoLevelData", h => h["AutoLevel"] = level);
		game.EditSave<List<UserData.SaveItemData>>("ItemData", list =>
		{
			// Items are given as "ID=count" pairs joined by commas. An empty string splits to a
			// single "", which the Where drops, so no count changes. A malformed pair makes
			// int.Parse throw, and an ID that is not already in the saved list makes First throw.
			foreach (string[] p in items.Split(',').Where(s => s != "").Select(s => s.Split('=')))
				list.First(i => i.ID == int.Parse(p[0])).Count = int.Parse(p[1]);
		});
		return game;
	}

	static void Home(GameRun game, int phase, int build, int coinsIn)
	{
		// Only the first home (index 0) is set: its build phase, its build step and the coins
		// already tapped into it.
		game.EditSave<List<UserData.SaveMySpaceData>>("UserMySpace", l => { l[0].BuildPhase = phase; l[0].Build = build; l[0].BuildAccrueSum = coinsIn; });
	}

	static string Saved<T>(GameRun game, string key, Func<T, string> read)
	{
		// text stays null unless EditSave runs the callback, so a missing key shows up as a null
		// result.
		string text = null;
		game.EditSave<T>(key, v => text = read(v));
		return text;
	}

	/// <summary>
	/// Builds the path of a build slot's owned/needed label, such as "2/1", and reads it from one
	/// screen dump.
	/// </summary>
	static string Need(string screen, int slot) { return GameRun.Label(screen, M + "BuildSlot[" + slot + "]/Count"); }

	[Fact]
	public void CollectionShowsOwnedCountsAndAClaimedSetPaysItsCoinsAndTakesItsItems()
	{
		using (GameRun game = Player(1, "10011=1,10021=2,10031=1"))
		{
			// The badge is tapped before the Collection button and again at the end. Whether that
			// tap was answered tells whether the badge was active at each point. Set 2 is tapped
			// while incomplete, then set 1 is claimed.
			string run = game.Start(Notice, "tap SideBarSc/CollectionBtn/New_Icon", "tap SideBarSc/CollectionBtn", "wait 2",
				"tap " + Grid + "2/Btn", "tap " + Grid + "1/Btn", "screen",
				"tap PopupControl/POPUP_ROUTE/CollectionPopup/OKBtn", "wait 1", "screen",
				"tap " + Grid + "1/Btn", "tap SideBarSc/CollectionBtn/New_Icon", "quit");
			// The screen dumps are taken by the order of the "screen" commands: 0 is the open
			// claim popup, 1 is after OK.
			string before = GameRun.Screen(run, 0), after = GameRun.Screen(run, 1);
			Assert.Contains("popup: CollectionPopup", before);
			// Set 1 pays 500 coins. The player starts with 0 coins, so after the claim the coin
			// count reads exactly 500.
			Assert.Equal("x500", GameRun.Label(before, "PopupControl/POPUP_ROUTE/CollectionPopup/Type2OBJ/BoxCount"));
			// Counts read owned/needed, and owned may go past the need: two of 10021 against one
			// needed.
			Assert.Equal("2/1", GameRun.Label(before, Grid + "1/Item_2/Count"));
			Assert.Equal("0/1", GameRun.Label(before, Grid + "2/Item_1/Count"));
			Assert.Contains("tap: " + Grid + "2/Btn is inactive", run);
			Assert.Contains("popup: none", after);
			Assert.Equal("500", GameRun.Label(after, "SideBarSc/CoinCount"));
			// The claim takes one of each item, so 10011 and 10031 go from 1 to 0 and 10021 goes
			// from 2 to 1.
			Assert.Equal(new[] { "0/1", "1/1", "0/1" }, new[] { 1, 2, 3 }.Select(i => GameRun.Label(after, Grid + "1/Item_" + i + "/Count")));
			// After the claim set 1 is no longer complete, so its button stops answering.
			Assert.Contains("tap: " + Grid + "1/Btn is inactive", run);
			// The "New" badge was on while a set was complete and went off with the claim.
			Assert.Equal(run.IndexOf("> tap SideBarSc/CollectionBtn/New_Icon\n> tap SideBarSc/CollectionBtn\n"),
				run.IndexOf("> tap SideBarSc/CollectionBtn/New_Icon\n"));
			Assert.EndsWith("tap: SideBarSc/CollectionBtn/New_Icon is inactive\n> quit\n", run);
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void HeartAndItemRewardsArePaidAndOnlyTheNeededItemsAreTaken()
	{
		using (GameRun game = Player(1, "10013=2,10023=2,10033=2,10043=2,10041=2,10051=2,10061=2,10063=2,10053=2"))
		{
			string run = game.Start(Notice, "tap SideBarSc/CollectionBtn", "wait 2",
				"tap " + Grid + "2/Btn", "screen", "tap PopupControl/POPUP_ROUTE/CollectionPopup/OKBtn", "wait 1",
				"tap " + Grid + "3/Btn", "screen", "tap PopupControl/POPUP_ROUTE/CollectionPopup/OKBtn", "wait 1",
				"screen", "tap SideBarSc/CollectionBtn/New_Icon", "quit");
			// Set 2 pays 10 hearts and set 3 pays item 10094, while no coins are paid.
			Assert.Equal("x10", GameRun.Label(GameRun.Screen(run, 0), "PopupControl/POPUP_ROUTE/CollectionPopup/Type3OBJ/BoxCount"));
			Assert.Equal("item_10094", Sprite(GameRun.Screen(run, 1), "PopupControl/POPUP_ROUTE/CollectionPopup/Type1OBJ/ItemImage"));
			string after = GameRun.Screen(run, 2);
			// The player starts with 10 hearts and set 2 pays 10, giving 20.
			Assert.Equal("20", GameRun.Label(after, "SideBarSc/A_HeartCount"));
			Assert.Equal("0", GameRun.Label(after, "SideBarSc/CoinCount"));
			Assert.Equal("1/1", GameRun.Label(after, Grid + "3/Item_5/Count"));
			// One of each stays, so both sets are still complete and the badge stays on.
			Assert.DoesNotContain("is inactive", run);
			// Each of these items started at 2 and lost only one to its claim, so 1 of each is
			// left, including the 10094 just paid.
			Assert.Equal("1 1 1", Saved<List<UserData.SaveItemData>>(game, "ItemData",
				l => string.Join(" ", new[] { 10094, 10013, 10053 }.Select(id => l.First(i => i.ID == id).Count))));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void MySpaceOpensAtLevel400WhereItemsAreHandedInAndCoinsTappedInToBuild()
	{
		using (GameRun game = Player(399, "10011=1,10012=1,10013=1,10021=1,10022=2", 5000))
		{
			// At level 399 the side bar shows the unlock level and no My Space path appears in the
			// run at all.
			string locked = game.Start(Notice, Open, "wait 2", "screen", "quit");
			Assert.Equal("Lv.400", GameRun.Label(locked, "SideBarSc/MySpeaceLock/Label"));
			Assert.DoesNotContain(M, locked);

			game.EditSave<Hashtable>("AutoLevelData", h => h["AutoLevel"] = 400);
			string run = game.Start(Notice, Open, "wait 2", "screen", "tap " + M + "OpenBtn", "wait 3", "tap " + M + "TouchBtn", "screen",
				"tap " + M + "BuildBtn", "tap " + M + "AutoTouch", "wait 1", "tap " + M + "AutoTouch", "screen",
				"tap " + M + "BuildBtn", "screen", "tap " + Commit + "OkBtn", "wait 3", "screen", "quit");
			// Screen 3 is the commit popup, which is read separately for its heart price.
			string items = GameRun.Screen(run, 0), tapped = GameRun.Screen(run, 1), built = GameRun.Screen(run, 2), next = GameRun.Screen(run, 4);
			Assert.Null(GameRun.Label(items, "SideBarSc/MySpeaceLock/Label"));
			// Slot 4 shows 2 owned against 1 needed, and the hand-in button shows the sprite used
			// when it can be pressed.
			Assert.Equal("2/1", Need(items, 4));
			Assert.Equal("common_02", Sprite(items, M + "OpenBtn/Sprite"));
			Assert.Equal("2", GameRun.Label(items, M + "ItemScrollGrid/10022/Count"));
			// Handing in takes one of each; the extra one stays.
			Assert.Equal("0/1", Need(tapped, 0));
			Assert.Equal("1", GameRun.Label(tapped, M + "ItemScrollGrid/10022/Count"));
			Assert.Null(GameRun.Label(tapped, M + "ItemScrollGrid/10011/Count"));
			// One tap moved 400 coins, so 5,000 dropped to 4,600 and the bar reads 400 of 2,000.
			Assert.Equal("400/2,000", GameRun.Label(tapped, M + "BuildProgress/Bar/Label"));
			Assert.Equal("4,600", GameRun.Label(tapped, "SideBarSc/CoinCount"));
			// Once the items are handed in, the heart price for finishing the build is 2.
			Assert.Equal("x2", GameRun.Label(tapped, M + "BuildProgress/HeartBuildBtn/BuyLabel"));
			// The build button is hidden until the price is in; auto-tap fills the rest, taking only what is missing.
			Assert.Contains("tap: " + M + "BuildBtn is inactive", run);
			Assert.Equal("2,000/2,000", GameRun.Label(built, M + "BuildProgress/Bar/Label"));
			// 5,000 - 2,000 = 3,000. Auto-tap paid only the missing 1,600, and the 400 from the
			// first tap counts toward the 2,000 bar.
			Assert.Equal("3,000", GameRun.Label(built, "SideBarSc/CoinCount"));
			Assert.Equal("common_02", Sprite(built, M + "BuildBtn/Sprite"));
			// With the coin price fully paid, the commit popup asks for no hearts.
			Assert.Equal("x0", GameRun.Label(GameRun.Screen(run, 3), Commit + "CashCount"));
			Assert.Equal("item_10011", Sprite(next, M + "BuildSlot[0]/Image"));
			Assert.Equal("0/2", Need(next, 0));
			// The next phase's heart price is worked out anew (x20, as the popup then asks), not the last phase's.
			Assert.Equal("x20", GameRun.Label(next, M + "BuildItem/HeartOpenBtn/BuyLabel"));
			Assert.Equal("3,000", GameRun.Label(next, "SideBarSc/CoinCount"));
			// Hearts stay at 10 because the build was finished with coins alone.
			Assert.Equal("10", GameRun.Label(next, "SideBarSc/A_HeartCount"));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void ABuiltHomeIsFurnishedItemsMovedLiftedAndSoldAndTheOtherHomeIsNextDoor()
	{
		using (GameRun game = Player(400, "10011=3,10012=1,10013=1,10022=1", 1000))
		{
			// The first home starts at phase 2 with 5,600 coins already in, so one tap and
			// BuildBtn plus OK complete it before furnishing.
			Home(game, 2, 1, 5600);
			// list taps an item in the owned list and room taps the built home. Slot and BgSlot
			// taps add a clone index after "#".
			string list = "tap " + M + "ItemScrollGrid/", room = "tap " + M + "HomeGrid/HomePrefab(Clone)";
			string run = game.Start(Notice, Open, "wait 2", "tap " + M + "TouchBtn", "tap " + M + "BuildBtn", "tap " + Commit + "OkBtn",
				"wait 3", "tap " + M + "LeftArrow", room, "tap " + M + "TrashBoxBtn",
				list + "10011", BgSlot + "0", Slot + "0", Slot + "0", Slot + "3", list + "10011", Slot + "3",
				list + "10011", Slot + "0", Slot + "0", "tap " + M + "LiftBtn", list + "10011", Slot + "3",
				list + "10012", BgSlot + "0", "screen", list + "10022", list + "10011", BgSlot + "0", list + "10022", BgSlot + "0",
				list + "10011", Slot + "0", Slot + "0", "tap " + M + "TrashBoxBtn", "screen", "tap PopupControl/POPUP_ROUTE/ItemDestroyPopup/OKBtn",
				list + "10013", "tap " + M + "TrashBoxBtn", "tap PopupControl/POPUP_ROUTE/ItemDestroyPopup/OKBtn", "screen",
				"tap " + M + "BackHomeBtn", "tap " + M + "RightArrow", "wait 1", "screen", "quit");
			string placed = GameRun.Screen(run, 0), selling = GameRun.Screen(run, 1), sold = GameRun.Screen(run, 2);
			// The first home has no home to its left, so the left arrow does not answer.
			Assert.Contains("tap: " + M + "LeftArrow is inactive", run);
			// The trash button has its collider turned off until an item is picked.
			Assert.Contains("tap: " + M + "TrashBoxBtn has its collider disabled", run);
			// A chair picked from the list doesn't go into a wallpaper slot (mend: picked right after a wallpaper, it did).
			Assert.Contains("tap: " + M + "SpaceBgGrid/SpaceBgPrefab(Clone)#0 has its collider disabled", run);
			Assert.DoesNotContain("HomeShadow = home_01", placed);
			// Mend: an item put on a slot already holding two was taken and lost.
			Assert.Equal("1", GameRun.Label(placed, M + "ItemScrollGrid/10011/Count"));
			Assert.Null(GameRun.Label(placed, M + "ItemScrollGrid/10012/Count"));
			Assert.Equal("item_10011", Sprite(placed, M + "SpaceGrid/SpacePrefab(Clone)/Image[0]"));
			Assert.Equal("item_10012", Sprite(placed, M + "SpaceBgGrid/SpaceBgPrefab(Clone)/Image[0]"));
			Assert.Contains("popup: ItemDestroyPopup", selling);
			// The sell popup shows the item's price, 10 hearts.
			Assert.Equal("x10", GameRun.Label(selling, "PopupControl/POPUP_ROUTE/ItemDestroyPopup/ItemCost"));
			Assert.Equal("620", GameRun.Label(sold, "SideBarSc/CoinCount"));
			// Selling the last 10011 and the 10013 removes both from the list.
			Assert.Null(GameRun.Label(sold, M + "ItemScrollGrid/10011/Count"));
			Assert.Null(GameRun.Label(sold, M + "ItemScrollGrid/10013/Count"));
			// Paging right reaches the second home, whose first build slot asks for item 10051.
			Assert.Equal("item_10051", Sprite(GameRun.Screen(run, 3), M + "BuildSlot[0]/Image"));
			// Item slots are joined by ";" and items within a slot by ",", with a space before the
			// background slots. Here slot 3 holds 10011 twice and background slot 0 holds 10022.
			Assert.Equal("0;0;0;10011,10011;0;0 10022;0", Saved<List<UserData.SaveMySpaceData>>(game, "UserMySpace",
				l => string.Join(";", l[0].EquipSlotItemID) + " " + string.Join(";", l[0].EquipSlotBgItemID)));
			// Mend: a wallpaper put over another lost the old one; it goes back to the items.
			Assert.Equal("1", Saved<List<UserData.SaveItemData>>(game, "ItemData", l => l.First(i => i.ID == 10012).Count.ToString()));
			// Placing from the list counts for the daily 110005 (아이템 놓기).
			Assert.Equal("True", Saved<List<MissionData>>(game, "Mission", m => m[0].OneDayMission[5].Indemnify[0].Clear.ToString()));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void AToolAddsToEachTapAndIsBoughtAgainWhenUsedUpIfArmed()
	{
		using (GameRun game = Player(400, "", 20000))
		{
			Home(game, 0, 1, 0);
			// Kit 2005 is equipped with 2 uses left, and one item 130001 is owned for buying it
			// again.
			game.EditSave<Hashtable>("UsingKitData", h => { h["KitID"] = 2005; h["UseCount"] = 2; });
			game.EditSave<List<UserData.SaveEtcItem>>("EtcItem", l => l.Add(new UserData.SaveEtcItem { ID = 130001, Count = 1 }));
			string run = game.Start(Notice, Open, "wait 2", "tap " + M + "TouchBtn", "screen", "tap " + M + "AutoTool",
				"tap " + M + "TouchBtn", "screen", "tap " + M + "AutoTouch", "wait 0.5", "tap " + M + "RightArrow", "wait 3", "quit");
			string once = GameRun.Screen(run, 0), twice = GameRun.Screen(run, 1);
			// One tap pays one of two amounts, so the test reads what was paid and checks the bar
			// against it instead of fixing a number.
			int paid = 20000 - int.Parse(GameRun.Label(once, "SideBarSc/CoinCount").Replace(",", ""));
			Assert.Contains(paid, new[] { 405, 810 });
			Assert.Equal(paid.ToString("N0") + "/2,000", GameRun.Label(once, M + "BuildProgress/Bar/Label"));
			// Two uses less one tap leaves 1.
			Assert.Equal("1회", GameRun.Label(once, M + "2005/HandLabel"));
			int paid2 = int.Parse(GameRun.Label(twice, M + "BuildProgress/Bar/Label").Split('/')[0].Replace(",", ""));
			// Auto-tap used up the kit, which was bought again, and 130001 drops to 0. Coins fall
			// by what the bar shows plus 5,000 beyond it.
			Assert.Equal((20000 - paid2 - 5000).ToString("N0"), GameRun.Label(twice, "SideBarSc/CoinCount"));
			Assert.Equal("100회", GameRun.Label(twice, M + "2005/HandLabel"));
			Assert.Equal("0개", GameRun.Label(twice, M + "AutoTool/Count/Label"));
			Assert.Equal("tool_2005", Sprite(twice, M + "ToolItemImage"));
			// Mend: paging to the last home left auto-tap running, and it spent coins building that home.
			Assert.Equal("0", Saved<List<UserData.SaveMySpaceData>>(game, "UserMySpace", l => l[1].BuildAccrueSum.ToString()));
			Assert.DoesNotContain("exception:", run);
		}
	}

	// Mend: OK closed the popup after the commit, so the shortage message opened by the commit was closed at once.
	[Fact]
	public void ItemsAreHandedInWithHeartsAndAShortageIsSaidAndChargesNothing()
	{
		using (GameRun game = Player(400, "10011=1", 0, 5))
		{
			string heart = "tap " + M + "BuildItem/HeartOpenBtn";
			string shortRun = game.Start(Notice, Open, "wait 2", heart, "screen", "tap " + Commit + "OkBtn", "wait 1", "screen", "quit");
			// The heart price for handing in is 8, and the player has only 5.
			Assert.Equal("x8", GameRun.Label(GameRun.Screen(shortRun, 0), Commit + "CashCount"));
			string shortage = GameRun.Screen(shortRun, 1);
			Assert.Contains("popup: ExceptionPopup", shortage);
			Assert.Equal("5", GameRun.Label(shortage, "SideBarSc/A_HeartCount"));
			// Nothing was charged: hearts stay at 5 and the item is still owned, 1/1.
			Assert.Equal("1/1", Need(shortage, 0));

			game.Set("Jewel", "50");
			string run = game.Start(Notice, Open, "wait 2", heart, "tap " + Commit + "OkBtn", "wait 3", "screen", "quit");
			string paid = GameRun.Screen(run, 0);
			// With 50 hearts the same hand-in costs 8, leaving 42.
			Assert.Equal("42", GameRun.Label(paid, "SideBarSc/A_HeartCount"));
			Assert.Equal("0/1", Need(paid, 0));
			// After the items are in, finishing the build asks 2 hearts.
			Assert.Equal("x2", GameRun.Label(paid, M + "BuildProgress/HeartBuildBtn/BuyLabel"));
			Assert.DoesNotContain("exception:", shortRun + run);
		}
	}

	// Mend: the hearts were taken before the popup asked, so cancelling lost them.
	[Fact]
	public void CancellingTheHeartBuildKeepsTheHeartsAndOkPaysThem()
	{
		using (GameRun game = Player(400, ""))
		{
			Home(game, 0, 1, 0);
			string heart = "tap " + M + "BuildProgress/HeartBuildBtn";
			string run = game.Start(Notice, Open, "wait 2", heart, "screen", "tap " + Commit + "CancelBtn", "screen",
				heart, "tap " + Commit + "OkBtn", "wait 3", "screen", "quit");
			// The popup asks 2 hearts, and cancelling leaves the starting 10.
			Assert.Equal("x2", GameRun.Label(GameRun.Screen(run, 0), Commit + "CashCount"));
			Assert.Equal("10", GameRun.Label(GameRun.Screen(run, 1), "SideBarSc/A_HeartCount"));
			string built = GameRun.Screen(run, 2);
			Assert.Equal("8", GameRun.Label(built, "SideBarSc/A_HeartCount"));
			// Paying 2 of the 10 finishes the build, and the next phase's first slot asks 0 of 2.
			Assert.Equal("0/2", Need(built, 0));
			Assert.DoesNotContain("exception:", run);
		}
	}

	// Mend: every slot's need was compared with one item's count, so with a slot needing two the button stayed dead.
	[Fact]
	public void APhaseWhoseItemsAreAllOwnedCanBeHandedIn()
	{
		using (GameRun game = Player(400, "10011=2,10023=1,10031=1,10032=1,10033=1"))
		{
			// Phase 1 of the first home, with nothing built and no coins in. Slot 0 needs two of
			// 10011 and the rest need one.
			Home(game, 1, 0, 0);
			string run = game.Start(Notice, Open, "wait 2", "screen", "tap " + M + "OpenBtn", "wait 3", "screen", "quit");
			Assert.Equal("common_02", Sprite(GameRun.Screen(run, 0), M + "OpenBtn/Sprite"));
			string handedIn = GameRun.Screen(run, 1);
			Assert.Equal("0/2", Need(handedIn, 0));
			Assert.Equal("0/1", Need(handedIn, 4));
			// After this hand-in the heart price for finishing is 4.
			Assert.Equal("x4", GameRun.Label(handedIn, M + "BuildProgress/HeartBuildBtn/BuyLabel"));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void TheBackgroundFollowsTheCoinsEarnedAndACouponsEventBackgroundShows()
	{
		using (GameRun game = Player(1, ""))
		{
			// The one box opened pays 10 coins, so the total goes from 9,995 to 10,005. The next
			// background begins at some total above 9,995 and not above 10,005.
			game.Set("CumulativeCoin", "9995");
			string run = game.Start(new[] { Notice, "screen" }.Concat(Enumerable.Repeat(Box, 10))
				.Concat(new[] { "wait 3", "tap PopupControl/POPUP_ROUTE/GetItemPopup/OKBtn", "wait 2", "screen", "quit" }).ToArray());
			Assert.Equal("bg_02", Sprite(GameRun.Screen(run, 0), "BackgroundSc/BG"));
			Assert.Equal("bg_03", Sprite(GameRun.Screen(run, 1), "BackgroundSc/BG"));

			// Event backgrounds are never reached by coins; a coupon's one shows over them.
			game.Set("CumulativeCoin", "1000000000");
			string coupon = game.Start(Notice, "screen", "tap SideBarSc/OptionBtn", "tap PopupControl/POPUP_ROUTE/OptionPopup/CouponBtn",
				"type PopupControl/POPUP_ROUTE/CouponPopup/CodeInput EVENTBG", "tap PopupControl/POPUP_ROUTE/CouponPopup/OkBtn", "screen", "quit");
			// Even a huge total reaches only bg_04. The coupon alone brings in the event
			// background.
			Assert.Equal("bg_04", Sprite(GameRun.Screen(coupon, 0), "BackgroundSc/BG"));
			Assert.Equal("bg_event_01", Sprite(GameRun.Screen(coupon, 1), "BackgroundSc/BG"));
			Assert.DoesNotContain("exception:", run + coupon);
		}
	}
}
