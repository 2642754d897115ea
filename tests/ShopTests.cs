/// <summary>
/// Tests the shop through the game runner: each test opens the shop, taps rows and popups by object
/// path, and reads labels, sprites and log lines from the screen dumps to check prices, balances
/// and what was granted. Shop wraps a run with the opening commands and a quit, and fails the test
/// on any logged exception. Coins, Hearts and Rows turn the dump text into numbers. The paid-pack
/// test instead runs the game inside this process with Store.Paid set, and resets that flag in a
/// finally block so other runs still get unpaid purchases.
/// </summary>
public class ShopTests
{
	const string Buy = Pop + "BuyPopup/";
	/// <summary>
	/// The TapWindow index picks the tab: 0 for boxes, 1 for tools, 2 for etc and 3 for goods,
	/// matching the tab taps in the first test.
	/// </summary>
	const string Boxes = "ShopSc/TapWindow[0]/ScrollView/Center/";
	const string Goods = "ShopSc/TapWindow[3]/ScrollView/Center/";
	const string Etc = "ShopSc/TapWindow[2]/ScrollView/Center/";
	const string Etc1 = Pop + "EtcItemBuyPopup/";
	const string Magic = Pop + "MagicBoxPopup/";
	/// <summary>
	/// The exact texts the exception popup shows for a coin shortage and a heart shortage.
	/// </summary>
	const string CoinsShort = "보유중인 코인 부족해요. 코인을 조금 더 모아 오세요.";
	const string HeartsShort = "보유중인 하트석이 부족해요. 하트석을 조금 더 모아 오세요.";
	static readonly string[] OpenShop = { Notice, "tap SideBarSc/ShopBtn", "wait 2" };

	static string Shop(GameRun game, params string[] commands)
	{
		// The quit at the end closes the run, so the output holds every screen dump the test asked
		// for.
		string output = game.Start(OpenShop.Concat(commands).Concat(new[] { "quit" }).ToArray());
		Assert.DoesNotContain("exception:", output);
		return output;
	}

	/// <summary>
	/// Allows thousands separators in the invariant culture, so "5,500" gives 5500. A null label
	/// throws, which fails the test.
	/// </summary>
	static int Number(string text)
	{
		return int.Parse(text, NumberStyles.AllowThousands, CultureInfo.InvariantCulture);
	}

	static int Coins(string screen) { return Number(GameRun.Label(screen, "SideBarSc/CoinCount")); }
	static int Hearts(string screen) { return Number(GameRun.Label(screen, "SideBarSc/A_HeartCount")); }

	static int Rows(string screen, string grid)
	{
		// Counts dump lines for a price label exactly one level under the grid, such as "label
		// …/Center/001/Info/CashCount = ". The [^/]+ keeps out deeper paths, so each row is
		// counted once.
		return Regex.Matches(screen, "^label " + Regex.Escape(grid) + "[^/]+/Info/CashCount = ", RegexOptions.Multiline).Count;
	}

	[Fact]
	public void EachTabListsItsRowsAndBoxesAndToolsAreBought()
	{
		// Starts with 1000 coins and 20 hearts.
		using (GameRun game = Player(1000, 20))
		{
			string output = Shop(game, "screen", "tap ShopSc/ShopWindow/TapMenu/Implement", "screen",
				"tap ShopSc/ShopWindow/TapMenu/Etc", "screen", "tap ShopSc/ShopWindow/TapMenu/Goods", "screen",
				"tap ShopSc/Coin_TapBtn/A_Heart", "screen", "tap ShopSc/ShopWindow/TapMenu/Box", "tap ShopSc/Box_TapBtn/PromoteBox", "screen",
				"tap ShopSc/Box_TapBtn/Box", "tap " + Boxes + "001/Btn/1001", "screen", "tap " + Buy + "OkBtn", "screen",
				"tap " + Boxes + "004/Btn/1004", "tap " + Buy + "OkBtn", "screen",
				"tap ShopSc/ShopWindow/TapMenu/Implement", "tap ShopSc/TapWindow[1]/ScrollView/Center/1_2001/Btn/2001", "tap " + Buy + "OkBtn", "screen");
			string boxes = GameRun.Screen(output, 0);
			// The counts are 8 box rows, 5 tools, 3 etc items, 5 coin goods and 10 heart goods.
			// The heart sub-tab reuses the goods grid path.
			Assert.Equal(8, Rows(boxes, Boxes));
			Assert.Equal("랜덤 뽑기", GameRun.Label(boxes, Boxes + "010/Info/GradeCount"));
			Assert.Equal("tap_on", Regex.Match(boxes, "sprite ShopSc/ShopWindow/TapMenu/Box = (.*)").Groups[1].Value);
			Assert.Equal(5, Rows(GameRun.Screen(output, 1), "ShopSc/TapWindow[1]/ScrollView/Center/"));
			Assert.Equal(3, Rows(GameRun.Screen(output, 2), Etc));
			Assert.Equal("x5,500개", GameRun.Label(GameRun.Screen(output, 3), Goods + "20001/Info/BoxCount"));
			Assert.Equal(5, Rows(GameRun.Screen(output, 3), Goods));
			Assert.Equal(10, Rows(GameRun.Screen(output, 4), Goods));
			Assert.Equal("철 상자", GameRun.Label(GameRun.Screen(output, 5), Boxes + "2/Info/NameBack/Name"));

			string confirm = GameRun.Screen(output, 6);
			Assert.Contains("popup: BuyPopup", confirm);
			Assert.Equal("나무 상자", GameRun.Label(confirm, Buy + "ItemName"));
			Assert.Equal("100", GameRun.Label(confirm, Buy + "CashCost"));
			string coinBox = GameRun.Screen(output, 7), heartBox = GameRun.Screen(output, 8), tool = GameRun.Screen(output, 9);
			// Box 1001 costs 100 coins, leaving 1000 − 100 = 900. Box 1004 is paid in hearts, 20 −
			// 10 = 10, with coins unchanged. Tool 2001 takes 200 more, leaving 700.
			Assert.Equal(900, Coins(coinBox));
			Assert.Equal("20", GameRun.Label(coinBox, "GameSceneScript/BoxCount"));
			Assert.Contains("sprite GameSceneScript/BoxImage = box_1001", coinBox);
			Assert.Equal(10, Hearts(heartBox));
			Assert.Equal(900, Coins(heartBox));
			Assert.Equal("50", GameRun.Label(heartBox, "GameSceneScript/BoxCount"));
			Assert.Equal(700, Coins(tool));
			Assert.Equal("20회", GameRun.Label(tool, "GameSceneScript/EquipHandCount"));
		}
	}

	// Adds what a draw's result labels pay ("코인x1,000", "하트석x5"; an item name pays neither).
	static void Payout(string label, ref int coins, ref int hearts)
	{
		// An empty result label fails the test. The prefixes are 3 and 4 characters long, so
		// "코인x1,000" adds 1000 coins and "하트석x5" adds 5 hearts.
		Assert.False(string.IsNullOrEmpty(label));
		if (label.StartsWith("코인x")) coins += Number(label.Substring(3));
		else if (label.StartsWith("하트석x")) hearts += Number(label.Substring(4));
	}

	[Fact]
	public void DrawBoxesPayOutEachDrawSaveItToTheCloudAndRetryPaysAgain()
	{
		using (GameRun game = Player(1000, 100))
		{
			// Screens: 0 is the single-draw price, 1 the draw, 2 the paid retry, 3 the ten-draw
			// price, 4 the ten results and 5 the failed retry.
			string output = Shop(game, "tap " + Boxes + "010/MagicBtn/Btn/1100", "screen", "tap " + Buy + "OkBtn", "wait 5", "screen",
				"tap " + Magic + "ReBtn", "wait 5", "screen", "tap " + Magic + "OkBtn",
				"tap " + Boxes + "011/MagicBtn/TenBtn/1101", "screen", "tap " + Buy + "OkBtn", "wait 8", "screen", "tap " + Magic + "ReBtn", "screen");
			Assert.Equal("500", GameRun.Label(GameRun.Screen(output, 0), Buy + "CashCost"));
			Assert.Equal("100", GameRun.Label(GameRun.Screen(output, 3), Buy + "CashCost"));
			// Each draw writes one cloud save: 1 + 1 retry + 10 = 12.
			Assert.Equal(12, Regex.Matches(output, "play games: saved game written").Count);

			// Each single draw takes 500 coins before its prize is added. For example, 1000 − 500
			// plus a "코인x1,000" prize expects 1500.
			int coins = 1000, hearts = 100;
			for (int n = 1; n <= 2; n++)
			{
				string draw = GameRun.Screen(output, n);
				Assert.Contains("popup: MagicBoxPopup", draw);
				coins -= 500;
				Payout(GameRun.Label(draw, Magic + "ItemLabel"), ref coins, ref hearts);
				Assert.Equal(coins, Coins(draw));
				Assert.Equal(hearts, Hearts(draw));
			}
			string ten = GameRun.Screen(output, 4);
			// The ten-draw is paid with 100 hearts, and its ten result labels then add their
			// prizes.
			hearts -= 100;
			for (int i = 0; i < 10; i++)
				Payout(GameRun.Label(ten, Magic + "TenResultItem[" + i + "]/Label"), ref coins, ref hearts);
			Assert.Equal(coins, Coins(ten));
			Assert.Equal(hearts, Hearts(ten));
			// Hearts end below 100, so the ten-draw retry cannot be paid and shows the heart
			// shortage.
			Assert.True(hearts < 100);
			Assert.Equal(HeartsShort, GameRun.Label(GameRun.Screen(output, 5), Pop + "ExceptionPopup/InfoText"));
			Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(game.PrefsFile), "SavedGame.bin")));
		}
	}

	[Fact]
	public void PromoteBoxIsBoughtWithHeartsAndAnOwnedOneIsMadeActive()
	{
		using (GameRun game = Player(0, 60))
		{
			const string Basic = Boxes + "1/Btn/", Iron = Boxes + "2/Btn/";
			string output = Shop(game, "tap ShopSc/Box_TapBtn/PromoteBox", "screen", "tap " + Iron + "2", "screen", "tap " + Buy + "OkBtn", "screen",
				"tap " + Basic + "1", "screen");
			// At start the basic box carries the active label and the iron box the buy label.
			Assert.Equal("육성중", GameRun.Label(GameRun.Screen(output, 0), Basic + "BtnLabel"));
			Assert.Equal("구매", GameRun.Label(GameRun.Screen(output, 0), Iron + "BtnLabel"));
			Assert.Equal("철 상자 를 키워 보실려구요?", GameRun.Label(GameRun.Screen(output, 1), Buy + "StateLabel"));
			string bought = GameRun.Screen(output, 2);
			// Iron costs 50 hearts, so 60 − 50 = 10. Iron becomes active and basic drops to owned.
			// Tapping basic afterwards makes it active again at no cost in hearts.
			Assert.Equal(10, Hearts(bought));
			Assert.Equal("육성중", GameRun.Label(bought, Iron + "BtnLabel"));
			Assert.Equal("육성", GameRun.Label(bought, Basic + "BtnLabel"));
			Assert.Equal("육성중", GameRun.Label(GameRun.Screen(output, 3), Basic + "BtnLabel"));
			Assert.Equal("육성", GameRun.Label(GameRun.Screen(output, 3), Iron + "BtnLabel"));

			// A new run shows the same choice and balance, so both were saved.
			string again = Shop(game, "tap ShopSc/Box_TapBtn/PromoteBox", "screen");
			Assert.Equal("육성중", GameRun.Label(again, Basic + "BtnLabel"));
			Assert.Equal("육성", GameRun.Label(again, Iron + "BtnLabel"));
			Assert.Equal(10, Hearts(again));
		}
	}

	[Fact]
	public void ConsumableCountComesFromArrowsOrTypingIsClampedPaidInCoinsAndKept()
	{
		using (GameRun game = Player(1000, 10))
		{
			// Screens 0–5 show the cost after opening, after the arrows, and after typing 0,
			// 10000, "ab" and "4x". Screen 6 follows paying for item 130000 and screen 7 follows
			// paying for two of item 130002.
			string output = Shop(game, "tap ShopSc/ShopWindow/TapMenu/Etc", "tap " + Etc + "130000/Btn/130000", "screen",
				"tap " + Etc1 + "ArrowR", "tap " + Etc1 + "ArrowR", "tap " + Etc1 + "ArrowL", "screen",
				"type " + Etc1 + "CountInput 0", "screen", "type " + Etc1 + "CountInput 10000", "screen",
				"type " + Etc1 + "CountInput ab", "screen", "type " + Etc1 + "CountInput 4x", "screen", "tap " + Etc1 + "OkBtn", "screen",
				"tap " + Etc + "130002/Btn/130002", "tap " + Etc1 + "ArrowL", "tap " + Etc1 + "ArrowR", "tap " + Etc1 + "OkBtn", "screen");
			string[] costs = Enumerable.Range(0, 6).Select(n => GameRun.Label(GameRun.Screen(output, n), Etc1 + "Cost")).ToArray();
			// Each unit costs 100 coins. Right, right, left gives 2 units (200). Typing 0 is
			// raised to 1 (100). 10000 is cut to 9999, shown as 999,900 in red. "ab" keeps that
			// value. "4x" reads as 4 (400).
			Assert.Equal(new[] { "100", "200", "100", "[FF3636]999,900[-]", "[FF3636]999,900[-]", "400" }, costs);
			Assert.Equal("상자 자동구매", GameRun.Label(GameRun.Screen(output, 0), Etc1 + "Name"));
			string paid = GameRun.Screen(output, 6), second = GameRun.Screen(output, 7);
			Assert.Contains("popup: none", paid);
			// Four units at 100 each take 1000 to 600. Two of item 130002 then bring it to 500;
			// the left arrow at 1 did not go lower, so the right arrow made 2.
			Assert.Equal(600, Coins(paid));
			Assert.Equal("4개", GameRun.Label(paid, "GameSceneScript/AutoCountLabel[0]"));
			Assert.Equal(500, Coins(second));
			Assert.Equal("2개", GameRun.Label(second, "GameSceneScript/AutoCountLabel[2]"));

			// A restart keeps both counts and the balance, so they were saved.
			string restart = game.Start("screen", "quit");
			Assert.Equal("4개", GameRun.Label(restart, "GameSceneScript/AutoCountLabel[0]"));
			Assert.Equal("2개", GameRun.Label(restart, "GameSceneScript/AutoCountLabel[2]"));
			Assert.Equal(500, Coins(restart));
		}
	}

	[Fact]
	public void HeartsAreTradedForCoinsInTheGoodsTab()
	{
		using (GameRun game = Player(0, 60))
		{
			// Pack 20001 costs 50 hearts for 5500 coins. Pack 20000 costs 10 hearts for 1000
			// coins, so 60 hearts allow one of each. The second 20000 fails with coins unchanged.
			string output = Shop(game, "tap ShopSc/ShopWindow/TapMenu/Goods", "tap " + Goods + "20001/Btn/20001", "screen",
				"tap " + Buy + "OkBtn", "screen", "tap " + Goods + "20000/Btn/20000", "tap " + Buy + "OkBtn", "screen",
				"tap " + Goods + "20000/Btn/20000", "tap " + Buy + "OkBtn", "screen");
			Assert.Equal("50", GameRun.Label(GameRun.Screen(output, 0), Buy + "CashCost"));
			Assert.Equal(5500, Coins(GameRun.Screen(output, 1)));
			Assert.Equal(10, Hearts(GameRun.Screen(output, 1)));
			Assert.Equal(6500, Coins(GameRun.Screen(output, 2)));
			Assert.Equal(0, Hearts(GameRun.Screen(output, 2)));
			string shortOf = GameRun.Screen(output, 3);
			Assert.Equal(HeartsShort, GameRun.Label(shortOf, Pop + "ExceptionPopup/InfoText"));
			Assert.Equal(6500, Coins(shortOf));
		}
	}

	[Fact]
	public void RealMoneyPacksAskTheStoreWhichAnswersUnpaidAndNothingIsGranted()
	{
		using (GameRun game = Player(0, 10))
		{
			// Three packs are tried and the store answers each as unpaid. The buy popup stays open
			// and the starting 10 hearts remain.
			string output = Shop(game, "tap ShopSc/ShopWindow/TapMenu/Goods", "tap ShopSc/Coin_TapBtn/A_Heart",
				"tap " + Goods + "100/Btn/20005", "tap " + Buy + "OkBtn", "screen", "tap " + Buy + "CancelBtn",
				"tap " + Goods + "105/Btn/20032", "tap " + Buy + "OkBtn", "tap " + Buy + "BackBtn",
				"tap " + Goods + "007/Btn/20034", "tap " + Buy + "OkBtn", "screen");
			Assert.Contains("store: purchase 100heart unpaid", output);
			Assert.Contains("store: purchase 220heart unpaid", output);
			Assert.Contains("store: purchase 5000package unpaid", output);
			string package = GameRun.Screen(output, 1);
			Assert.Contains("popup: BuyPopup", package);
			Assert.Equal("초보 패키지", GameRun.Label(package, Buy + "ItemName"));
			Assert.Equal(10, Hearts(package));
			// The label of package row 007 is still there because nothing was bought.
			Assert.NotNull(GameRun.Label(package, Goods + "007/Info/Package/Label"));
		}
	}

	// The only test that runs the game in this process: it alone may switch the billing stand-in to paid.
	[Fact]
	public void PaidPacksGrantHeartsAndRecordThePackage()
	{
		using (GameRun game = Player(0, 10))
		{
			// The game reads these variables, so the in-process run uses the same prefs file and
			// saved-game file, and seed 1, as the runner.
			string dir = Path.GetDirectoryName(game.PrefsFile);
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", game.PrefsFile);
			Environment.SetEnvironmentVariable("PLAYGAMES_SAVE_FILE", Path.Combine(dir, "SavedGame.bin"));
			Environment.SetEnvironmentVariable("RANDOM_SEED", "1");
			var output = new StringWriter();
			// Store.Paid is static and shared by every game run in this process, so it is set back
			// in finally even when the run throws.
			Store.Paid = true;
			try
			{
				// Prefabs are registered before Player.Run builds the scene and reads the
				// newline-joined commands.
				GameStart.RegisterPrefabs();
				string commands = string.Join("\n", OpenShop.Concat(new[] { "tap ShopSc/ShopWindow/TapMenu/Goods", "tap ShopSc/Coin_TapBtn/A_Heart",
					"tap " + Goods + "100/Btn/20005", "tap " + Buy + "OkBtn", "screen", "tap " + Goods + "007/Btn/20034", "tap " + Buy + "OkBtn",
					"screen", "quit" }));
				UnityEngine.Player.Run(GameStart.BuildScene, new StringReader(commands), output);
			}
			finally { Store.Paid = false; }
			string text = output.ToString();
			Assert.DoesNotContain("exception:", text);
			Assert.Contains("store: purchase 100heart paid", text);
			string hearts = GameRun.Screen(text, 0), package = GameRun.Screen(text, 1);
			Assert.Contains("popup: none", hearts);
			// The first pack adds 100 hearts, so 10 + 100 = 110. The package adds 300 more, for
			// 410.
			Assert.Equal(110, Hearts(hearts));
			Assert.Equal(410, Hearts(package));
			// The bought package row 007 disappears and row 008 shows in its place. The list and
			// the prefs file record the purchase.
			Assert.Null(GameRun.Label(package, Goods + "007/Info/Package/Label"));
			Assert.NotNull(GameRun.Label(package, Goods + "008/Info/Package/Label"));
			Assert.Contains(UserData.BuyPackageList, p => p.ID == 20034);
			Assert.Contains("Jewel\t410", File.ReadAllText(game.PrefsFile));
		}
	}

	[Fact]
	public void TooFewCoinsOrHeartsSaysWhichIsShort()
	{
		// With 50 coins and 5 hearts, every purchase below is out of reach.
		using (GameRun game = Player(50, 5))
		{
			const string Info = Pop + "ExceptionPopup/InfoText";
			string output = Shop(game, "tap " + Boxes + "001/Btn/1001", "tap " + Buy + "OkBtn", "screen", "tap " + Pop + "ExceptionPopup/OKBtn",
				"tap " + Boxes + "004/Btn/1004", "tap " + Buy + "OkBtn", "screen", "tap " + Pop + "ExceptionPopup/BackBtn",
				"tap ShopSc/Box_TapBtn/PromoteBox", "tap " + Boxes + "2/Btn/2", "tap " + Buy + "OkBtn", "screen", "tap " + Pop + "ExceptionPopup/OKBtn",
				"tap ShopSc/ShopWindow/TapMenu/Implement", "tap ShopSc/TapWindow[1]/ScrollView/Center/1_2001/Btn/2001", "tap " + Buy + "OkBtn", "screen",
				"tap " + Pop + "ExceptionPopup/OKBtn", "tap ShopSc/ShopWindow/TapMenu/Etc", "tap " + Etc + "130002/Btn/130002", "tap " + Etc1 + "ArrowR", "tap " + Etc1 + "OkBtn", "screen");
			string[] messages = Enumerable.Range(0, 5).Select(n => GameRun.Label(GameRun.Screen(output, n), Info)).ToArray();
			// Box 1001 (100 coins) is short of coins. Box 1004 and promote box 2 are short of
			// hearts. Tool 2001 (200) and two of item 130002 (100) are short of coins.
			Assert.Equal(new[] { CoinsShort, HeartsShort, HeartsShort, CoinsShort, CoinsShort }, messages);
			string last = GameRun.Screen(output, 4);
			// No failed purchase charged or granted anything, so the balances, the 10 boxes and
			// the 0 tool uses are unchanged.
			Assert.Equal(50, Coins(last));
			Assert.Equal(5, Hearts(last));
			Assert.Equal("10", GameRun.Label(last, "GameSceneScript/BoxCount"));
			Assert.Equal("0회", GameRun.Label(last, "GameSceneScript/EquipHandCount"));
		}
	}
}
