// The tool and extra box slots, the auto items, the hand upgrade and the side menu.
public class SlotTests
{
	/// <summary>
	/// Commands for the side bar, the buy confirm, the tool equip toggle and the hand upgrade
	/// popup.
	/// </summary>
	const string Back = "tap SideBarSc/BackBtn";
	const string Shop = "tap SideBarSc/ShopBtn";
	const string BuyOk = "tap " + Pop + "BuyPopup/OkBtn";
	const string Equip = "tap GameSceneScript/EquipBtn";
	const string Upgrade = "tap GameSceneScript/HandUpgradeBtn";
	const string UpgradeOk = "tap " + Pop + "AutoEnchantPopup/OKBtn";

	/// <summary>
	/// The row name is the ID less 2000, then the ID, so 2001 gives "1_2001/Btn/2001".
	/// </summary>
	static string BuyTool(int id) { return "tap ShopSc/TapWindow[1]/ScrollView/Center/" + (id - 2000) + "_" + id + "/Btn/" + id; }
	/// <summary>
	/// The row name is the ID less 1000, padded to three digits, so 1001 gives "001/Btn/1001".
	/// </summary>
	static string BuyShopBox(int id) { return "tap ShopSc/TapWindow[0]/ScrollView/Center/" + (id - 1000).ToString("000") + "/Btn/" + id; }
	static string[] BuyEtc(int id, int count)
	{
		// Four commands: open the row, type the count, wait 0.1, then confirm. The result is an
		// array, so callers pass it through Cmds alongside plain commands.
		return new[] { "tap ShopSc/TapWindow[2]/ScrollView/Center/" + id + "/Btn/" + id,
			"type " + Pop + "EtcItemBuyPopup/CountInput " + count, "wait 0.1", "tap " + Pop + "EtcItemBuyPopup/OkBtn" };
	}

	static void Set(GameRun game, string key, string field, int value)
	{
		// Writes an integer field into a Hashtable save entry, so a test can set a counter before
		// the next start.
		game.EditSave<Hashtable>(key, t => t[field] = value);
	}

	/// <summary>
	/// Returns null when the dump has no such label, which several asserts rely on.
	/// </summary>
	static string G(string screen, string name) { return GameRun.Label(screen, "GameSceneScript/" + name); }

	[Fact]
	public void AToolFromTheShopWearsPerTapAndCanBeTakenOffAndPutBack()
	{
		using (GameRun game = Player(250))
		{
			// Tool 2005 costs more than 250 and fails. Tool 2001 costs 200 and leaves 50. The
			// Equip button is then used to take the tool off and put it back.
			string run = game.Start(Notice, Shop, "wait 2", "tap ShopSc/ShopWindow/TapMenu/Implement", BuyTool(2005), BuyOk, "screen",
				"tap " + Pop + "ExceptionPopup/OKBtn", BuyTool(2001), BuyOk, Back, "wait 2", Box, Box, "screen",
				Equip, Box, "screen", Equip, Box, "screen", "quit");
			Assert.Contains("popup: ExceptionPopup", GameRun.Screen(run, 0));
			string worn = GameRun.Screen(run, 1), off = GameRun.Screen(run, 2), on = GameRun.Screen(run, 3);
			Assert.Equal("50", GameRun.Label(worn, "SideBarSc/CoinCount"));
			Assert.Equal("tool_2001", Sprite(worn, "GameSceneScript/HandImage"));
			// With the tool on, each tap uses one of its 20 uses and takes 2 boxes: two taps give
			// 18 uses and 10 − 4 = 6 boxes.
			Assert.Equal("18회", G(worn, "EquipHandCount"));
			Assert.Equal("6", G(worn, "BoxCount"));
			Assert.Equal("장착하기", G(off, "EquipBtn/EquipLabel"));
			Assert.Equal("hand", Sprite(off, "GameSceneScript/HandImage"));
			Assert.Equal("18회", G(off, "EquipHandCount"));
			// With the bare hand, one tap takes 1 box, from 6 to 5, and the tool keeps its 18
			// uses. Once the tool is worn again, one tap gives 17 uses and 3 boxes.
			Assert.Equal("5", G(off, "BoxCount"));
			Assert.Equal("장착해제", G(on, "EquipBtn/EquipLabel"));
			Assert.Equal("17회", G(on, "EquipHandCount"));
			Assert.Equal("3", G(on, "BoxCount"));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void AToolTakenOffIsPutBackAtTheNextStartAndIsBoughtBackWhenUsedUp()
	{
		using (GameRun game = Player(400))
		{
			// The tool is taken off before quitting.
			game.Start(Notice, Shop, "wait 2", "tap ShopSc/ShopWindow/TapMenu/Implement", BuyTool(2001), BuyOk, Back, "wait 2", Equip, "quit");
			// Leaves one use, so a single tap wears it out.
			Set(game, "EquipKitData", "EquipCount", 1);
			string run = game.Start(Notice, "screen", Box, "screen", "tap GameSceneScript/2001/BuyBack", "screen", "quit");
			string back = GameRun.Screen(run, 0), usedUp = GameRun.Screen(run, 1), bought = GameRun.Screen(run, 2);
			Assert.Equal("장착해제", G(back, "EquipBtn/EquipLabel"));
			Assert.Equal("tool_2001", Sprite(back, "GameSceneScript/HandImage"));
			Assert.Equal("1회", G(back, "EquipHandCount"));
			Assert.Equal("hand", Sprite(usedUp, "GameSceneScript/HandImage"));
			// A used-up tool offers a buy-back for x200 and removes the equip button.
			Assert.Equal("x200", G(usedUp, "2001/BoxCount"));
			Assert.Null(G(usedUp, "EquipBtn/EquipLabel"));
			Assert.Equal("tool_2001", Sprite(bought, "GameSceneScript/HandImage"));
			Assert.Equal("20회", G(bought, "EquipHandCount"));
			// Buying back costs 200 of the remaining 200 coins and restores all 20 uses.
			Assert.Equal("0", GameRun.Label(bought, "SideBarSc/CoinCount"));
			Assert.Null(G(bought, "2001/BoxCount"));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void ABoxFromTheShopIsOpenedNextAndBoughtBackWhenUsedUp()
	{
		using (GameRun game = Player(200))
		{
			// Box 1001 costs 100 of 200 coins and brings 20 boxes.
			string buy = game.Start(Notice, Shop, "wait 2", BuyShopBox(1001), BuyOk, Back, "wait 2", "screen", "quit");
			Assert.Equal("box_1001", Sprite(buy, "GameSceneScript/BoxImage"));
			Assert.Equal("20", G(buy, "BoxCount"));
			Assert.Equal("100", GameRun.Label(buy, "SideBarSc/CoinCount"));
			// One touch left, so the next tap finishes the box.
			Set(game, "UsingBoxData", "TouchCount", 1);

			string run = game.Start(Notice, Box, "wait 2", "tap " + Pop + "GetItemPopup/GoldBtn", "screen",
				"tap GameSceneScript/1001/BuyBack", "screen", "quit");
			string usedUp = GameRun.Screen(run, 0), bought = GameRun.Screen(run, 1);
			// A finished box falls back to box_1000 and offers a buy-back for x100.
			Assert.Equal("box_1000", Sprite(usedUp, "GameSceneScript/BoxImage"));
			Assert.Equal("x100", G(usedUp, "1001/BoxCount"));
			int coins = int.Parse(GameRun.Label(usedUp, "SideBarSc/CoinCount"));
			// The gold reward raises coins above 120, and the buy-back then takes exactly 100 of
			// whatever was reached.
			Assert.True(coins > 120);
			Assert.Equal("box_1001", Sprite(bought, "GameSceneScript/BoxImage"));
			Assert.Equal("20", G(bought, "BoxCount"));
			Assert.Equal((coins - 100).ToString(), GameRun.Label(bought, "SideBarSc/CoinCount"));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void BoxRemandPopupGivesTheExtraBoxBack()
	{
		using (GameRun game = Player(100))
		{
			// Box 1001 spends all 100 coins. The extra-box button is tapped, cancelled, tapped and
			// confirmed, then tapped once more after the return.
			string run = game.Start(Notice, Shop, "wait 2", BuyShopBox(1001), BuyOk, Back, "wait 2",
				"tap GameSceneScript/EquipBoxBtn", "screen", "tap " + Pop + "BoxRemandPopup/CancelBtn", "screen",
				"tap GameSceneScript/EquipBoxBtn", "tap " + Pop + "BoxRemandPopup/OKBtn", "screen", "tap GameSceneScript/EquipBoxBtn", "quit");
			Assert.Contains("popup: BoxRemandPopup", GameRun.Screen(run, 0));
			Assert.Equal("추가 장착한 상자를 반납하시겠습니까?", GameRun.Label(GameRun.Screen(run, 0), Pop + "BoxRemandPopup/InfoText"));
			Assert.Equal("box_1001", Sprite(GameRun.Screen(run, 1), "GameSceneScript/BoxImage"));
			Assert.Contains("popup: none", GameRun.Screen(run, 2));
			Assert.Equal("box_1000", Sprite(GameRun.Screen(run, 2), "GameSceneScript/BoxImage"));
			// The returned box gives back box_1000 with its 10 boxes, and the button goes
			// inactive. The next start shows the same box, so it was saved.
			Assert.Equal("10", G(GameRun.Screen(run, 2), "BoxCount"));
			Assert.Contains("tap: GameSceneScript/EquipBoxBtn is inactive", run);
			Assert.DoesNotContain("exception:", run);

			Assert.Equal("box_1000", Sprite(game.Start("screen", "quit"), "GameSceneScript/BoxImage"));
		}
	}

	[Fact]
	public void ArmedAutoItemsBuyTheToolAndBoxAgainAndCollectTheReward()
	{
		// Enough coins that each rebuy still leaves its price: the items are only used up then.
		using (GameRun game = Player(1300))
		{
			// 1300 − 100 (box) − 200 (tool) = 1000, and the etc items take 350 more, leaving 650.
			string buy = game.Start(Cmds(Notice, Shop, "wait 2", BuyShopBox(1001), BuyOk, "tap ShopSc/ShopWindow/TapMenu/Implement",
				BuyTool(2001), BuyOk, "tap ShopSc/ShopWindow/TapMenu/Etc", BuyEtc(130000, 2), BuyEtc(130001, 1), BuyEtc(130002, 1),
				Back, "wait 2", "screen", "quit"));
			Assert.Equal("650", GameRun.Label(buy, "SideBarSc/CoinCount"));
			Assert.Equal("2개", G(buy, "AutoCountLabel[0]"));
			Assert.Equal("1개", G(buy, "AutoCountLabel[1]"));
			Assert.Equal("1개", G(buy, "AutoCountLabel[2]"));
			// One touch on the box and one use on the tool, so a single tap ends both.
			Set(game, "UsingBoxData", "TouchCount", 1);
			Set(game, "UsingKitData", "UseCount", 1);

			// One tap on each icon arms its item before the Box tap.
			string run = game.Start(Notice, "tap GameSceneScript/box_icon", "tap GameSceneScript/collect_icon",
				"tap GameSceneScript/tool_icon", Box, "wait 2", "screen", "quit");
			Assert.Contains("popup: none", run);
			Assert.Equal("1개", G(run, "AutoCountLabel[0]"));
			Assert.Equal("0개", G(run, "AutoCountLabel[1]"));
			Assert.Equal("0개", G(run, "AutoCountLabel[2]"));
			Assert.Equal("20회", G(run, "EquipHandCount"));
			Assert.Equal("box_1001", Sprite(run, "GameSceneScript/BoxImage"));
			Assert.Equal("20", G(run, "BoxCount"));
			// Each armed item spends one of its counts. 650 − 100 − 200 = 350 for the rebuys, and
			// the collected reward makes up the rest of the 370.
			Assert.Equal("370", GameRun.Label(run, "SideBarSc/CoinCount"));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void ADisarmedOrEmptyAutoIconLeavesTheBoxAndRewardToThePlayer()
	{
		using (GameRun game = Player(300))
		{
			// Only one auto-box item is bought, and no tool.
			game.Start(Cmds(Notice, Shop, "wait 2", BuyShopBox(1001), BuyOk, "tap ShopSc/ShopWindow/TapMenu/Etc", BuyEtc(130000, 1), "quit"));
			Set(game, "UsingBoxData", "TouchCount", 1);
			// Two taps on the box icon leave it off. The tool icon has no item behind it. The
			// finished box therefore ends on the reward popup with the item unspent.
			string run = game.Start(Notice, "tap GameSceneScript/box_icon", "tap GameSceneScript/box_icon", "tap GameSceneScript/tool_icon",
				Box, "wait 2", "screen", "tap " + Pop + "GetItemPopup/GoldBtn", "screen", "quit");
			Assert.Contains("popup: GetItemPopup", GameRun.Screen(run, 0));
			string after = GameRun.Screen(run, 1);
			Assert.Equal("box_1000", Sprite(after, "GameSceneScript/BoxImage"));
			Assert.Equal("x100", G(after, "1001/BoxCount"));
			Assert.Equal("1개", G(after, "AutoCountLabel[0]"));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void HandUpgradePaysCoinsRaisesTheLevelAndIsSaved()
	{
		using (GameRun game = Player(100))
		{
			// The first upgrade is paid and the second popup is cancelled. One Box tap then shows
			// the effect of the new level.
			string run = game.Start(Notice, Upgrade, "screen", UpgradeOk, "screen", "tap " + Pop + "AutoEnchantPopup/CancelBtn", Box, "screen", "quit");
			Assert.Equal("Lv.1", GameRun.Label(GameRun.Screen(run, 0), Pop + "AutoEnchantPopup/LevelLabel"));
			// Level 1 costs 10 coins, so 100 − 10 = 90, and level 2 asks 20.
			Assert.Equal("10", GameRun.Label(GameRun.Screen(run, 0), Pop + "AutoEnchantPopup/CostLabel"));
			string paid = GameRun.Screen(run, 1);
			Assert.Equal("Lv.2", GameRun.Label(paid, Pop + "AutoEnchantPopup/LevelLabel"));
			Assert.Equal("20", GameRun.Label(paid, Pop + "AutoEnchantPopup/CostLabel"));
			Assert.Equal("90", GameRun.Label(paid, "SideBarSc/CoinCount"));
			Assert.Equal("Lv.2", G(paid, "HandUpgradeLv"));
			Assert.Contains("popup: none", GameRun.Screen(run, 2));
			// At level 2, one tap takes 2 boxes: 10 − 2 = 8.
			Assert.Equal("8", G(GameRun.Screen(run, 2), "BoxCount"));
			Assert.DoesNotContain("exception:", run);

			string next = game.Start("screen", "quit");
			Assert.Equal("Lv.2", G(next, "HandUpgradeLv"));
			Assert.Equal("90", GameRun.Label(next, "SideBarSc/CoinCount"));
		}
	}

	[Fact]
	public void TooFewCoinsForTheHandSayCoinsAndLevel400OpensMySpace()
	{
		using (GameRun game = Player(0))
		{
			// With 0 coins, both the box purchase and the upgrade fail and show the coin shortage.
			string poor = game.Start(Notice, Shop, "wait 2", BuyShopBox(1001), BuyOk, "tap " + Pop + "ExceptionPopup/OKBtn", Back, "wait 2",
				Upgrade, UpgradeOk, "screen", "quit");
			Assert.Contains("popup: ExceptionPopup", poor);
			Assert.Equal("보유중인 코인 부족해요. 코인을 조금 더 모아 오세요.", GameRun.Label(poor, Pop + "ExceptionPopup/InfoText"));
			Assert.Equal("Lv.1", G(poor, "HandUpgradeLv"));

			Set(game, "AutoLevelData", "AutoLevel", 399);
			// Exactly the price of the upgrade from level 399, as coins end at 0.
			Set(game, "OwnBoxCount", "Coin", 159600);
			string run = game.Start(Notice, "tap SideBarSc/MySpeace", "wait 2", "screen", Upgrade, UpgradeOk, "tap " + Pop + "AutoEnchantPopup/CancelBtn",
				"screen", "tap SideBarSc/MySpeace", "wait 2", "screen", "quit");
			// Below level 400 the side bar shows the Lv.400 lock and the space stays closed. After
			// the upgrade the lock label is gone and the next tap opens the space.
			Assert.DoesNotContain("MySpaceManagerSc/", GameRun.Screen(run, 0));
			Assert.Equal("Lv.400", GameRun.Label(GameRun.Screen(run, 0), "SideBarSc/MySpeaceLock/Label"));
			Assert.Equal("Lv.400", G(GameRun.Screen(run, 1), "HandUpgradeLv"));
			Assert.Equal("0", GameRun.Label(GameRun.Screen(run, 1), "SideBarSc/CoinCount"));
			Assert.Null(GameRun.Label(GameRun.Screen(run, 1), "SideBarSc/MySpeaceLock/Label"));
			Assert.Contains("MySpaceManagerSc/", GameRun.Screen(run, 2));
			Assert.DoesNotContain("exception:", run);
		}
	}

	[Fact]
	public void SideMenuOpensEachScreenBackReturnsAndExitQuitsAndSaves()
	{
		using (var game = new GameRun())
		{
			// Screens 0–4 are the four side screens and the shop with the locked space tapped.
			// Screen 5 is after Back, and screen 6 shows the exit popup. The screen command after
			// exiting is never reached.
			string run = game.Start(Story, Attendance,
				"tap SideBarSc/CollectionBtn", "wait 2", "screen", "tap SideBarSc/MissionBtn", "wait 2", "screen",
				"tap SideBarSc/JobBtn", "wait 2", "screen", "tap SideBarSc/PromoteBtn", "wait 2", "screen",
				Shop, "wait 2", "tap SideBarSc/MySpeace", "wait 2", "screen", Back, "wait 2", "screen",
				Back, "screen", "tap " + Pop + "ExitPopup/CancelBtn", Box, Box, Box, Back, "tap " + Pop + "ExitPopup/OKBtn", "screen");
			// Each screen must hold its own prefix and none of the other four, so only one side
			// screen is open at a time.
			string[] screens = { "CollectionSc/", "MissionSc/", "JobSc/", "PromoteSc/", "ShopSc/" };
			for (int i = 0; i < screens.Length; i++)
			{
				Assert.Contains(screens[i], GameRun.Screen(run, i));
				foreach (string other in screens.Where(s => s != screens[i]))
					Assert.DoesNotContain(other, GameRun.Screen(run, i));
			}
			Assert.DoesNotContain("MySpaceManagerSc/", GameRun.Screen(run, 4));
			Assert.DoesNotContain("ShopSc/", GameRun.Screen(run, 5));
			Assert.Contains("popup: ExitPopup", GameRun.Screen(run, 6));
			// Seven echoed screen commands out of eight, because the run stops at the exit.
			Assert.Equal(7, run.Split("> screen\n").Length - 1);
			Assert.DoesNotContain("exception:", run);

			string next = game.Start("screen", "quit");
			Assert.DoesNotContain("StroyPopup", next);
			// The three taps made before exiting were saved: 10 − 3 = 7, and the story does not
			// return.
			Assert.Equal("7", G(next, "BoxCount"));
		}
	}
}
