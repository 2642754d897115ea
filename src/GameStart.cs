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
		InGameScene(game);
	}

	// What the in-game scene held at start.
	static void InGameScene(GameSceneScript game)
	{
		// The blocker over the screen is hidden until SetBlock shows it for the reward reveal.
		SideBarSc.Instance.Block.SetActive(false);
		// The fever gauge starts empty: FeverPerValue sets its rate only while the gauge reads 0.
		game.FeverBar.fillAmount = 0;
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
