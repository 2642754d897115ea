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
		control.JobWindow = Window<JobSc>();
		control.MySpaceWindow = Window<MySpaceManagerSc>();
		control.PromoteWindow = Window<PromoteSc>();
		menu.SetActive(true);

		GameSceneScript game = Add<GameSceneScript>();
		// The damage font prefab held five digit sprites: CreateEffect sets GetChild(0..4).
		Children(game.DamageFont, 5);
		Screens(game, control);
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
			GameObject child = new GameObject(i.ToString());
			child.transform.parent = parent.transform;
			child.AddComponent<UISprite>();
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
