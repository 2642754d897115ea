/*
 * The start: registers the popup prefabs with their scripts, builds scene 0 with one object per script
 * the scene holds, and hands it to the player, which builds it again on Application.LoadLevel(0).
 */
using System;
using UnityEngine;

public static class GameStart
{
	public static void Main()
	{
		RegisterPrefabs();
		Player.Run(BuildScene, Console.In, Console.Out);
	}

	public static void RegisterPrefabs()
	{
		Popup("BasePopup");
		Popup("SelectPopup", typeof(SelectPopup));
		Popup("GetItemPopup", typeof(GetItemPopup));
		Popup("CollectionPopup", typeof(CollectionPopupSc));
		Popup("BuyPopup", typeof(BuyPopup));
		Popup("ExitPopup", typeof(ExitPopup));
		Popup("ExceptionPopup", typeof(ExceptionPopup));
		Popup("BackPopup");
		Popup("OptionPopup", typeof(OptionPopup));
		Popup("AutoEnchantPopup", typeof(AutoEnchantPopupSc));
		Popup("FrameBuyPopup", typeof(FrameBuyPopupSc));
		Popup("ItemDestroyPopup", typeof(ItemDestroyPopupSc));
		Popup("ReviewPopup", typeof(ReviewPopupSc));
		Popup("DefaultPopup", typeof(DefaultPopupSc));
		Popup("FeverPopup", typeof(FeverPopup));
		Popup("BoxRemandPopup", typeof(BoxRemandPopupSc));
		Popup("PromoteItemPopup", typeof(PromoteItemPopupSc));
		Popup("MagicBoxPopup", typeof(MagicSc));
		Popup("AttendancePopup", typeof(AttendancePopup));
		Popup("JobBuyPopup", typeof(JobBuyPopupSc));
		Popup("JoinGetBoxPopup", typeof(JoinGetBoxPopupSc));
		Popup("CouponPopup", typeof(CouponPopupSc));
		Popup("EtcItemBuyPopup", typeof(EtcItemBuyPopupSc));
		// The tutorial shows seven pages and SetPageAtlas reads PageAtlas[PageNam - 1].
		Popup("TutorialPopup", typeof(TutorialPopupSc)).GetComponent<TutorialPopupSc>().PageAtlas = new UIAtlas[7];
		Popup("StroyPopup", typeof(StroyPopupSc));
		Popup("ImmediateCommitPopup", typeof(ImmediateCommitPopupSc));
		Popup("AdvertisingPopup", typeof(AdvertisingPopupSc));
		Popup("BGChangePopup");
		ShopPrefabs();
	}

	// What the shop's popup prefabs held.
	static void ShopPrefabs()
	{
		// BuyPopup.OkClick asks the OK button's CashStoreScripts for the real-money packs.
		BuyPopup buy = Prefab<BuyPopup>("BuyPopup");
		buy.OkBtn = Child(buy.gameObject, "OkBtn").AddComponent<CashStoreScripts>().gameObject;
		// In the shop SetPopupUI writes only the hearts message and keeps the label's own text, for coins.
		ExceptionPopup exception = Prefab<ExceptionPopup>("ExceptionPopup");
		exception.InfoText = Child(exception.gameObject, "InfoText").AddComponent<UILabel>();
		exception.InfoText.text = UIString.StringData(104);
		// The count field took digits only; Update parses it every frame.
		EtcItemBuyPopupSc etc = Prefab<EtcItemBuyPopupSc>("EtcItemBuyPopup");
		etc.CountInput = Child(etc.gameObject, "CountInput").AddComponent<UIInput>();
		etc.CountInput.validation = UIInput.Validation.Integer;
	}

	static T Prefab<T>(string name) where T : Component
	{
		return ((GameObject)Resources.Load("Prefab/PopupPrefab/" + name)).GetComponent<T>();
	}

	static GameObject Popup(string name, params Type[] scripts)
	{
		return Player.RegisterPrefab("Prefab/PopupPrefab/" + name, scripts);
	}

	public static void BuildScene()
	{
		Add<DataSettingSc>();
		Add<TimeSc>();
		Add<GPSManager>();
		Add<ClientAlarm>();
		Add<UIManager>();
		Add<CFTimeSc>();
		Add<BackgroundSc>();
		GameObject data = new GameObject("DataManager");
		data.AddComponent<DontDestroyOnLoad>();
		data.AddComponent<DataManager>();
		Add<SoundManager>();
		Add<EffectSc>();
		Add<PopupControl>();
		Add<SideBarSc>();

		GameObject menu = new GameObject("MenuControl");
		menu.SetActive(false);
		MenuControl control = menu.AddComponent<MenuControl>();
		control.CollectionWindow = Window<CollectionSc>();
		control.MissionWindow = Window<MissionSc>();
		control.ShopWindow = Window<ShopSc>();
		Shop(control.ShopWindow.GetComponent<ShopSc>());
		control.JobWindow = Window<JobSc>();
		control.MySpaceWindow = Window<MySpaceManagerSc>();
		MySpacePrefabs(control.MySpaceWindow.GetComponent<MySpaceManagerSc>());
		control.PromoteWindow = Window<PromoteSc>();
		menu.SetActive(true);
		// The credits are a hidden child of the menu until CreditMove shows them; a tap on them hides them.
		control.Credit.SetActive(false);

		GameSceneScript game = Add<GameSceneScript>();
		// The damage font prefab held five digit sprites: CreateEffect sets GetChild(0..4).
		Children(game.DamageFont, 5);
		SlotValues(game);
		Screens(game, control);
	}

	// What the in-game scene held at start.
	static void SlotValues(GameSceneScript game)
	{
		// The equip button's label held the equipped state: the start always equips a saved tool again.
		game.EquipBtn.transform.FindChild("EquipLabel").gameObject.AddComponent<UILabel>().text = "장착해제";
		// The auto item icons were named as AutoEtcItemBtnClick compares them, by the index each one drives.
		string[] icons = { "box_icon", "collect_icon", "tool_icon" };
		for (int i = 0; i < icons.Length; i++)
			game.AutoIcon[i].name = icons[i];
		// The blocker over the screen is hidden until SetBlock shows it for the reward reveal.
		SideBarSc.Instance.Block.SetActive(false);
		// The fever gauge starts empty: FeverPerValue sets its rate only while the gauge reads 0.
		game.FeverBar.fillAmount = 0;
	}

	// The shop's tab buttons, named as ShopClick and the sub-tab clicks tell them apart; TapSet reaches the
	// four tabs' labels as the children of ShopWindow/TapMenu.
	static void Shop(ShopSc shop)
	{
		Transform t = shop.transform;
		shop.ShopWindow = t.FindChild("ShopWindow").gameObject;
		string[] tabs = { "Box", "Implement", "Etc", "Goods" };
		for (int i = 0; i < 4; i++)
			shop.TapBtn[i] = t.FindChild("ShopWindow/TapMenu/" + tabs[i]).gameObject;
		shop.Box_TapBtn = new[] { t.FindChild("Box_TapBtn/Box").gameObject, t.FindChild("Box_TapBtn/PromoteBox").gameObject };
		shop.Coin_TapBtn = new[] { t.FindChild("Coin_TapBtn/Box").gameObject, t.FindChild("Coin_TapBtn/A_Heart").gameObject };
	}

	// What My Space's prefabs held for its code to run.
	static void MySpacePrefabs(MySpaceManagerSc space)
	{
		// An item in the list is tapped on its own root, whose name SetInstallItem reads as the item ID.
		space.ItemPrefab = Child(space.gameObject, "ItemPrefab");
		MySpaceItemPrefabSc item = space.ItemPrefab.AddComponent<MySpaceItemPrefabSc>();
		item.ItemBtn = space.ItemPrefab.AddComponent<UIButtonMessage>();
		// Its "Select" highlight is off until the item is picked (SetInstallItem toggles it).
		item.SelectSprite = Child(space.ItemPrefab, "Select").AddComponent<UISprite>();
		item.SelectSprite.enabled = false;
		// A room slot starts empty: SetInfo parses both halves of ID.
		space.SpacePrefab = Child(space.gameObject, "SpacePrefab");
		space.SpacePrefab.AddComponent<MySpaceItemSc>().ID = new string[] { "0", "0" };
		space.SpaceBgPrefab = Child(space.gameObject, "SpaceBgPrefab");
		space.SpaceBgPrefab.AddComponent<MySpaceItemSc>().ID = new string[] { "0", "0" };
		// A wallpaper slot takes taps only while a wallpaper is picked (SetInstallItem turns its collider on).
		space.SpaceBgPrefab.AddComponent<BoxCollider>().enabled = false;
		// Nothing is selected when the screen opens: a destroyed object compares equal to null, as an empty field.
		space.SelectItem = space.SpaceSelectItem = new GameObject("None");
		UnityEngine.Object.Destroy(space.SelectItem);
		// The coin font shows up to five digits: CreateEffect sets GetChild(0..5).
		space.CoinFontPrefab = Child(space.gameObject, "CoinFontPrefab");
		Children(space.CoinFontPrefab, 6);
		// The builder on the progress bar is animated by its MySpaceChar, from the window's OnEnable on.
		space.BuildProgressChar = Child(space.gameObject, "BuildProgressChar").transform;
		space.BuildProgressChar.gameObject.AddComponent<MySpaceChar>().Image = Child(space.BuildProgressChar.gameObject, "Image").AddComponent<UISprite>();
	}

	static void Screens(GameSceneScript game, MenuControl control)
	{
		// The mission window: each tab's list sits in its tab object, the achievements tab off at start
		// (SetTopBtnUI only runs on a tab click), and the row prefab carried its MissionPrefabSc.
		MissionSc mission = control.MissionWindow.GetComponent<MissionSc>();
		mission.MissionObj = new GameObject[] { Child(control.MissionWindow, "MissionObj[0]"), Child(control.MissionWindow, "MissionObj[1]") };
		mission.MissionObj[1].SetActive(false);
		mission.OneDayScrollGrid = Child(mission.MissionObj[0], "OneDayScrollGrid").AddComponent<UIGrid>();
		mission.FeatScrollGrid = Child(mission.MissionObj[1], "FeatScrollGrid").AddComponent<UIGrid>();
		mission.MissionPrefab = Child(control.MissionWindow, "MissionPrefab");
		mission.MissionPrefab.AddComponent<MissionPrefabSc>();
		// The four promote equip slots carried a PromoteItemSlotSc with their index and item type (1-4: L, F, T, R).
		for (int i = 0; i < 4; i++)
		{
			PromoteItemSlotSc slot = game.PromoteEquipSlotList[i].AddComponent<PromoteItemSlotSc>();
			slot.index = i;
			slot.Type = i + 1;
		}
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static void Children(GameObject parent, int count)
	{
		for (int i = 0; i < count; i++)
		{
			Child(parent, i.ToString()).AddComponent<UISprite>();
		}
	}

	static T Add<T>() where T : Component
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	// A screen window: inactive until MenuControl opens it, with the UIPanel whose depth SideBarSc sets.
	static GameObject Window<T>() where T : Component
	{
		GameObject window = new GameObject(typeof(T).Name);
		window.SetActive(false);
		window.AddComponent<UIPanel>();
		window.AddComponent<T>();
		return window;
	}
}
