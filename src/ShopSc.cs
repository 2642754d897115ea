/*
 * Drives an NGUI shop window with four tabs: boxes (with a promote-box sub tab), implements, etc
 * items, and coin goods (with an A_Heart package sub tab). On each enable it slides the window up,
 * loads a filtered copy of each tab's rows from DataReader, attaches click handlers and opens the
 * box tab. Each tab's UI method destroys the rows it owns, instantiates one prefab per data row
 * under that tab's UIGrid, fills labels and sprites, and renames the prefab's buy button to the
 * row ID. A buy click parses that name back to an int, stores it in a public Buy*ID or
 * SelectEctData field, and opens a PopupControl popup. The coin tab's sub-tab state lives in
 * GameSceneScript.Instance.CoinTapState and is shared with that class.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ShopSc : MonoBehaviour
{
	/// <summary>
	/// 
	/// ShopSc Setting
	/// 
	/// </summary>
	private static ShopSc _Instance;
	/// <summary>
	/// Lazily looks up the scene's ShopSc on first access and caches it; FindObjectOfType returns
	/// null when no active instance exists, so callers get null in that case.
	/// </summary>
	public static ShopSc Instance
	{
		get
		{
			if (_Instance == null)						// _instance is null -> check game-object
				_Instance = FindObjectOfType(typeof(ShopSc)) as ShopSc;
			
			return _Instance;
		}
	}

	public GameObject ShopWindow;
	public enum BOXTYPE{BOX, PROMOTE, NONE};
	/// <summary>
	/// Selects which sub list ShopBoxList builds; the int casts in SetShopBoxTapBtnUI rely on BOX
	/// being 0 and PROMOTE 1, matching Box_TapBtn order.
	/// </summary>
	public BOXTYPE BoxType = BOXTYPE.BOX;
	public enum GOODS_BUY_TYPE{NONE, PACKAGE};
	public GOODS_BUY_TYPE GoodsBuyType = GOODS_BUY_TYPE.NONE;
	public enum BUY_COUNT_TYPE{ONE,TEN};
	/// <summary>
	/// Set to ONE by BuyBox and TEN by TenBuyBox just before the buy popup opens, so it always
	/// reflects the last buy button pressed.
	/// </summary>
	public BUY_COUNT_TYPE BuyCountType = BUY_COUNT_TYPE.ONE;

	public enum BtnName{BOX, IMPLEMENT, ETC, GOODS, NONE};
	/// <summary>
	/// Values are cast to and from tab indexes 0..3 in ShopClick, TapSet and ChangeWindow, so
	/// TapBtn and TapWindow must follow BOX, IMPLEMENT, ETC, GOODS order; NONE (4) matches no tab.
	/// </summary>
	public BtnName BtnState = BtnName.NONE;		//현재 메뉴Tap State
	public GameObject[] TapBtn = new GameObject[4];
	public GameObject[] TapWindow = new GameObject[4];
	/*** 
	 * Shop Box 
	 * ***/ 
	public GameObject BoxObject;			//Save Object -> Prefabs
	public GameObject PromoteBoxObject;		//For Promote Box
	public GameObject[] Box_TapBtn = new GameObject[2];	//Box Class Change Btn(Box, PromoteBox)
	/// <summary>
	/// Picked in BoxUISet by box ID minus 1000: indexes 1 to 8 use the atlas of the same number,
	/// index 9 uses BoxAtlas_10, and indexes 100 and 101 use BoxAtlas_9. BoxAtlas_0 is not
	/// referenced here.
	/// </summary>
	public UIAtlas BoxAtlas_0;				//Image Atlas List
	public UIAtlas BoxAtlas_1;
	public UIAtlas BoxAtlas_2;
	public UIAtlas BoxAtlas_3;
	public UIAtlas BoxAtlas_4;
	public UIAtlas BoxAtlas_5;
	public UIAtlas BoxAtlas_6;
	public UIAtlas BoxAtlas_7;
	public UIAtlas BoxAtlas_8;
	public UIAtlas BoxAtlas_9;
	public UIAtlas BoxAtlas_10;
	private UIScrollView BoxScrollView;		
	private UIGrid BoxGrid;
	/// <summary>
	/// Row GameObjects instantiated under BoxGrid; owned by this list and destroyed by BoxListInit,
	/// while BoxDataList holds the filtered data they are built from.
	/// </summary>
	List<GameObject> BoxList = new List<GameObject>();
	List<BoxData> BoxDataList = new List<BoxData>();
	List<GameObject> PromoteBoxList = new List<GameObject>();
	List<PromoteBoxData> PromoteBoxDataList = new List<PromoteBoxData>();
	/// <summary>
	/// Holds the int parsed from the clicked button's name (the box ID written by BoxUISet) at the
	/// moment BuyPopup is opened.
	/// </summary>
	public int BuyBoxID;			//Save ID When User Touch Buy Button
	/// <summary>
	/// The row object of the last clicked promote box, reached from the button image through two
	/// parents (BtnImage -&gt; Btn -&gt; row).
	/// </summary>
	public GameObject BuyPromoteBoxBtn;
	public int BuyPromoteBoxID;

	/*** 
	 * Shop Implement 
	 * ***/
	public GameObject ImplementObject;			//Save Object -> Prefabs
	private UIScrollView ImplementScrollView;		
	private UIGrid ImplementGrid;
	List<GameObject> ImplementList = new List<GameObject>();
	List<ImplementData> ImplementDataList = new List<ImplementData>();
	public int BuyImplementID;			//Save ID When User Touch Buy Button

	/*** 
	 * Shop Etc Item 
	 * ***/
	public GameObject EtcItemObject;			//Save Object -> Prefabs
	private UIScrollView EtcItemScrollView;		
	private UIGrid EtcItemGrid;
	List<GameObject> EtcItemList = new List<GameObject>();
	List<ShopEtcData> EtcItemDataList = new List<ShopEtcData>();
	/// <summary>
	/// The etc item looked up by ID when its buy button is clicked, set before EtcItemBuyPopup
	/// opens.
	/// </summary>
	public ShopEtcData SelectEctData;

	/*** 
	 * Shop Coin(jewel && Cash) 
	 * ***/
	public GameObject GoodsObject;			//Save Object -> Prefabs
	public GameObject A_HeratObject;
	private UIScrollView GoodsScrollView;		
	private UIGrid GoodsGrid;
	List<GameObject> GoodsList = new List<GameObject>();
	List<ShopData> GoodsDataList = new List<ShopData>();
	public GameObject[] Coin_TapBtn = new GameObject[2];	//Coin Class Change Btn(Jewel, Cash)
	/// <summary>
	/// A_Heart rows share GoodsGrid with GoodsList; ShopCoinList clears both lists so only one sub
	/// tab's rows are ever under the grid.
	/// </summary>
	List<GameObject> A_HeartList = new List<GameObject>();
	List<ShopData> A_HeartDataList = new List<ShopData>();
	public int BuyGoodsID;		//Save ID When User Touch Buy Button


	/// <summary>
	/// Runs every time the shop object is enabled, so data lists are reloaded and the box tab is
	/// rebuilt on each opening.
	/// </summary>
	void OnEnable(){

		MoveUpWindow();

		// These four setters must run before any *UI method, because they look up the scroll views
		// and grids the UI methods instantiate into.
		ShopBoxSet();
		ShopImplementSet();
		ShopEtcSet();
		ShopGoodsSet();

		//Event Link Setting
		UIEventListener.Get(TapBtn[0]).onClick = ShopClick;
		// Handlers are assigned with = rather than +=, so re-enabling the shop replaces each
		// button's onClick instead of stacking duplicate handlers.
		UIEventListener.Get(TapBtn[1]).onClick = ShopClick;
		UIEventListener.Get(TapBtn[2]).onClick = ShopClick;
		UIEventListener.Get(TapBtn[3]).onClick = ShopClick;
		UIEventListener.Get(Box_TapBtn[0]).onClick = ShopBox_TapBtnClick;
		UIEventListener.Get(Box_TapBtn[1]).onClick = ShopBox_TapBtnClick;
		UIEventListener.Get(Coin_TapBtn[0]).onClick = ShopCoin_TapBtnClick;
		UIEventListener.Get(Coin_TapBtn[1]).onClick = ShopCoin_TapBtnClick;

		// Both fields are reset here so reopening the shop always starts on the regular box list,
		// whatever tab was open before.
		BtnState = BtnName.BOX;
		BoxType = BOXTYPE.BOX;

		ShopBoxList();
		TapSet();
	}

	void ShopClick(GameObject obj)
	{//Event - TapBtn_Click 
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
	
		// Button names map to tab indexes; a name not listed keeps the default 0 and is treated as
		// the Box tab. Clicking the tab that is already open returns early, so rows are not
		// rebuilt.
		int tapIndex = 0;
		if(obj.name == "Box")
			tapIndex = 0;
		else if(obj.name == "Implement")
			tapIndex = 1;
		else if(obj.name == "Etc")
			tapIndex = 2;
		else if(obj.name == "Goods")
			tapIndex = 3;
		
		//Button Tap Check
		if(this.BtnState == (BtnName)tapIndex)
			return;

		//Reset CoinTapState
		GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.NONE;
		
		//Change Window
		if(tapIndex == 0)
		{//Box, Promote Box
			// Switching to the Box tab always shows the regular box list, not the promote sub tab
			// last used.
			BoxType = BOXTYPE.BOX;
			ShopBoxList();
		}
		else if(tapIndex == 1)
		{//Implement
			ShopImplementUI();
		}
		else if(tapIndex == 2)
		{//Etc Item
			ShopEtcItemUI();
		}
		else if(tapIndex == 3)
		{//Coin(Shop-Goods)
			// The coin tab opens on its Box sub tab; any other tab leaves CoinTapState at NONE,
			// set just above.
			GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.BOX;
			ShopCoinList();
		}
		
		//TapMenu UI Setting
		TapSet();
	}

	/// <summary>
	/// Loops over exactly four tabs, reading each one's label as the i-th child of
	/// ShopWindow/TapMenu, so that child order must match TapBtn order; the active tab gets the
	/// "tap_on" sprite and its label colours, the rest "tap_off".
	/// </summary>
	void TapSet()
	{//TapMenu On/Off Btn
		for(int i = 0; i < 4; i++)
		{
			if(i == (int)BtnState)
			{
				TapBtn[i].GetComponent<UISprite>().spriteName = "tap_on";
				transform.FindChild("ShopWindow/TapMenu").GetChild(i).FindChild("BtnLabel").GetComponent<UILabel>().color = new Color(75/255f,39/255f,7/255f);
				transform.FindChild("ShopWindow/TapMenu").GetChild(i).FindChild("BtnLabel").GetComponent<UILabel>().effectColor = new Color(214/255f,163/255f,98/255f);
			}else{
				TapBtn[i].GetComponent<UISprite>().spriteName = "tap_off";
				transform.FindChild("ShopWindow/TapMenu").GetChild(i).FindChild("BtnLabel").GetComponent<UILabel>().color = new Color(190/255f,143/255f,79/255f);
				transform.FindChild("ShopWindow/TapMenu").GetChild(i).FindChild("BtnLabel").GetComponent<UILabel>().effectColor = new Color(87/255f,51/255f,21/255f);
			}
		}
	}
	
	/************************
	 * Menu - Box
	 ***********************/

	public void ShopBoxSet()
	{
		// Both lookups use fixed child paths under the first tab window; a missing
		// ScrollView/Center child throws when GetComponent is called on null.
		BoxScrollView = TapWindow[0].transform.FindChild("ScrollView").GetComponent<UIScrollView>();	
		BoxGrid = TapWindow[0].transform.FindChild("ScrollView/Center").GetComponent<UIGrid>();

		// The data lists are cleared before refilling, so repeated enables do not append duplicate
		// rows.
		BoxDataInit();
		PromoteBoxDataInit();

		//DataSet
		foreach (var item in DataReader.Instance.BoxDataList) {
			// Box ID 1000 and any box whose Type is not 0 are left out of the shop list.
			if(item.ID != 1000 && item.Type == 0)
				BoxDataList.Add(item);
		}
		foreach (var item in DataReader.Instance.PromoteBoxDataList) {
			PromoteBoxDataList.Add(item);
		}
	}

	public void ShopBox_TapBtnClick(GameObject obj)
	{
		if(obj.name == "Box")
			BoxType = BOXTYPE.BOX;
		else if(obj.name == "PromoteBox")
			BoxType = BOXTYPE.PROMOTE;

		ShopBoxList();
	}


	/// <summary>
	/// Destroys both box row sets first because regular and promote rows share BoxGrid, then builds
	/// only the selected kind and updates the two sub-tab buttons.
	/// </summary>
	public void ShopBoxList()
	{
		BoxListInit();
		PromoteBoxListInit();

		if(BoxType == BOXTYPE.BOX)
		{
			ShopBoxUI();
		}
		else if(BoxType == BOXTYPE.PROMOTE)
		{
			ShopPromoteBoxUI();
		}
		SetShopBoxTapBtnUI();
	}
	
	void SetShopBoxTapBtnUI(){
		for(int i = 0; i < 2; i++)
		{
			// Index i is cast to BOXTYPE, so Box_TapBtn[0] is lit for BOX and Box_TapBtn[1] for
			// PROMOTE; each button swaps between its back_on/Label_on and back_off/Label_off
			// children.
			if(BoxType == (BOXTYPE)i)
			{
				Box_TapBtn[i].transform.FindChild("back_off").gameObject.SetActive(false);
				Box_TapBtn[i].transform.FindChild("Label_off").gameObject.SetActive(false);
				Box_TapBtn[i].transform.FindChild("Label_on").gameObject.SetActive(true);
				Box_TapBtn[i].transform.FindChild("back_on").gameObject.SetActive(true);
			}else{
				Box_TapBtn[i].transform.FindChild("back_off").gameObject.SetActive(true);
				Box_TapBtn[i].transform.FindChild("Label_off").gameObject.SetActive(true);
				Box_TapBtn[i].transform.FindChild("Label_on").gameObject.SetActive(false);
				Box_TapBtn[i].transform.FindChild("back_on").gameObject.SetActive(false);
			}
		}
	}

	public void ShopBoxUI()
	{
		BtnState = BtnName.BOX;
		ChangeWindow(BtnState);	//Menu Set Window State
		// Rows are destroyed again here so calling ShopBoxUI directly also starts from an empty
		// grid.
		BoxListInit();
		//Create Box UI 
		for(int i = 0; i < BoxDataList.Count; i++)
		{
			GameObject obj = NGUITools.AddChild(BoxGrid.gameObject, BoxObject);
			obj.SetActive(true);
			// Zero padding makes the names compare as text in numeric order, e.g. Sort 7 becomes
			// "007" and sorts before "012".
			obj.name = string.Format("{0:000}", BoxDataList[i].Sort); //Sort BoxUI by Sort Index

			// BoxUISet must run before the listener lookups below, because it renames each
			// BtnImage child to the box ID that "Btn/" + ID and "MagicBtn/.../" + ID then find.
			BoxUISet(obj, BoxDataList[i].ID);
			//1100(랜덤), 1101(2)(10연뽑 추가)
			if(BoxDataList[i].ID == 1100 || BoxDataList[i].ID == 1101)
			{
				// Boxes 1100 and 1101 use the MagicBtn group, which offers both a single buy
				// (BuyBox) and a ten-count buy (TenBuyBox); every other box gets the single Btn.
				obj.transform.FindChild("Btn").gameObject.SetActive(false);
				obj.transform.FindChild("MagicBtn").gameObject.SetActive(true);
				UIEventListener.Get(obj.transform.FindChild("MagicBtn/Btn/" + BoxDataList[i].ID).gameObject).onClick = BuyBox;
				UIEventListener.Get(obj.transform.FindChild("MagicBtn/TenBtn/" + BoxDataList[i].ID).gameObject).onClick = TenBuyBox;
			}else{
				obj.transform.FindChild("Btn").gameObject.SetActive(true);
				obj.transform.FindChild("MagicBtn").gameObject.SetActive(false);
				UIEventListener.Get(obj.transform.FindChild("Btn/" + BoxDataList[i].ID).gameObject).onClick = BuyBox;
			}

			BoxList.Add(obj);
		}
		//Set UI
		if(BoxList.Count < 4)
		{//Item < 4 -> ScrollView Off
			// With fewer than four rows, drag scrolling is turned off on each row so the short
			// list stays fixed.
			for(int i = 0; i < BoxList.Count; i++)
			{
				BoxList[i].GetComponent<UIDragScrollView>().enabled = false;
			}
		}
		// When the scroll view already has a SpringPanel, it is re-enabled and aimed at the origin
		// so the list springs back to its start after being rebuilt.
		if(BoxScrollView.GetComponent<SpringPanel>() != null)
		{
			BoxScrollView.GetComponent<SpringPanel>().enabled = true;
			BoxScrollView.GetComponent<SpringPanel>().target = new Vector3(0, 0, 0);
		}

		// Reposition lays out the rows just added; without it the new children would keep their
		// instantiated positions.
		BoxGrid.repositionNow = true;
		BoxGrid.Reposition();
	}
	
	public void BoxUISet(GameObject obj, int ID)
	{//UI Text Setting
		// The box data is fetched again by ID from DataReader rather than taken from BoxDataList,
		// so the row shows whatever GetBoxData returns for that ID.
		BoxData data = DataReader.Instance.GetBoxData(ID);

		// Example: ID 1005 gives index 5 and BoxAtlas_5; ID 1100 gives 100 and BoxAtlas_9 with a
		// scaled, fixed-size sprite. An index with no case keeps the prefab's own atlas but still
		// gets no sprite name.
		int BoxIndex = ID - 1000;
		switch(BoxIndex)
		{
		case 1:
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().atlas = BoxAtlas_1;
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().spriteName = data.Image;
			break;
		case 2:
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().atlas = BoxAtlas_2;
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().spriteName = data.Image;
			break;
		case 3:
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().atlas = BoxAtlas_3;
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().spriteName = data.Image;
			break;
		case 4:
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().atlas = BoxAtlas_4;
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().spriteName = data.Image;
			break;
		case 5:
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().atlas = BoxAtlas_5;
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().spriteName = data.Image;
			break;
		case 6:
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().atlas = BoxAtlas_6;
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().spriteName = data.Image;
			break;
		case 7:
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().atlas = BoxAtlas_7;
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().spriteName = data.Image;
			break;
		case 8:
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().atlas = BoxAtlas_8;
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().spriteName = data.Image;
			break;
		case 9:
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().atlas = BoxAtlas_10;
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().spriteName = data.Image;
			break;
		case 100:
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().atlas = BoxAtlas_9;
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().spriteName = data.Image;
			obj.transform.FindChild("Item/ItemImg").transform.localScale = new Vector3(0.65f, 0.65f, 0);
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().width = 508;
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().height = 486;
			break;
		case 101:
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().atlas = BoxAtlas_9;
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().spriteName = data.Image;
			obj.transform.FindChild("Item/ItemImg").transform.localScale = new Vector3(0.65f, 0.65f, 0);
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().width = 508;
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().height = 486;
			break;
		}
		// N0 formats with group separators and no decimals, e.g. 12345 becomes "12,345" under a
		// culture that groups with commas.
		obj.transform.FindChild("Info/TouchCount").GetComponent<UILabel>().text = data.TouchCount.ToString("N0");
		// MinGrade 99 and 100 act as markers for fixed labels (rare grade and random draw); any
		// other value shows the "Min ~ Max" grade range.
		if(data.MinGrade == 99)
			obj.transform.FindChild("Info/GradeCount").GetComponent<UILabel>().text = "레어 등급";
		else if(data.MinGrade == 100)
			obj.transform.FindChild("Info/GradeCount").GetComponent<UILabel>().text = "랜덤 뽑기";
		else
			obj.transform.FindChild("Info/GradeCount").GetComponent<UILabel>().text = data.MinGrade + " ~ " + data.MaxGrade + "등급";
		obj.transform.FindChild("Info/CoinCount").GetComponent<UILabel>().text = data.GetBox.ToString();
		obj.transform.FindChild("Info/CashCount").GetComponent<UILabel>().text = data.Cost.ToString("N0");
		obj.transform.FindChild("Info/NameBack/Name").GetComponent<UILabel>().text = data.Name;

		// GoodsType 0 shows the Cash icon and every other value shows the Jewel icon.
		if(data.GoodsType == 0)
		{
			obj.transform.FindChild("Info/Cash").gameObject.SetActive(true);
			obj.transform.FindChild("Info/Jewel").gameObject.SetActive(false);
		}else{
			obj.transform.FindChild("Info/Cash").gameObject.SetActive(false);
			obj.transform.FindChild("Info/Jewel").gameObject.SetActive(true);
		}

		// All three button images are renamed even though only one button group is active, so
		// whichever group is shown can be found by ID and parsed back in BuyBox or TenBuyBox.
		obj.transform.FindChild("Btn/BtnImage").gameObject.name = data.ID.ToString();
		obj.transform.FindChild("MagicBtn/Btn/BtnImage").gameObject.name = data.ID.ToString();
		obj.transform.FindChild("MagicBtn/TenBtn/BtnImage").gameObject.name = data.ID.ToString();
	}

	/** for - Promote Box **/
	public void ShopPromoteBoxUI()
	{
		BtnState = BtnName.BOX;
		ChangeWindow(BtnState);
		PromoteBoxListInit();

		//Create PromoteBox UI 
		for(int i = 0; i < PromoteBoxDataList.Count; i++)
		{
			GameObject obj = NGUITools.AddChild(BoxGrid.gameObject, PromoteBoxObject);
			obj.SetActive(true);
			// The row name is the promote ID; PromoteBoxUISet copies it onto Btn/BtnImage, which
			// is what the "Btn/" + obj.name lookup below finds.
			obj.name = PromoteBoxDataList[i].ID.ToString(); 
			
			PromoteBoxUISet(obj, PromoteBoxDataList[i].ID);

			UIEventListener.Get(obj.transform.FindChild("Btn/" + obj.name).gameObject).onClick = BuyPromoteBox;

			PromoteBoxList.Add(obj);
		}
		//Set UI
		if(PromoteBoxList.Count < 4)
		{//Item < 4 -> ScrollView Off
			for(int i = 0; i < PromoteBoxList.Count; i++)
			{
				PromoteBoxList[i].GetComponent<UIDragScrollView>().enabled = false;
			}
		}
		if(BoxScrollView.GetComponent<SpringPanel>() != null)
		{
			BoxScrollView.GetComponent<SpringPanel>().enabled = true;
			BoxScrollView.GetComponent<SpringPanel>().target = new Vector3(0, 0, 0);
		}

		BoxGrid.repositionNow = true;
		BoxGrid.Reposition();
	}

	public void PromoteBoxUISet(GameObject obj, int ID)
	{//UI Text Setting
		PromoteBoxData data = DataReader.Instance.GetPromoteBoxData(ID);
		
		obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().spriteName = data.BoxImage;
		// Level defaults to 1 when the user's bLevel list has no entry for this box; with several
		// matching entries, the last one wins.
		int LV = 1;
		for (int i = 0; i < UserData.bLevel.Count; i++) {
			if(data.BoxID == UserData.bLevel[i].BoxID)
			{
				LV = UserData.bLevel[i].BoxLevel;
				obj.transform.FindChild("Item/Level/Label").GetComponent<UILabel>().text = UserData.bLevel[i].BoxLevel.ToString();
			}
		}
		// Level 40 or above turns on the Max marker.
		if(LV >= 40)
		{
			obj.transform.FindChild("Info/Max").gameObject.SetActive(true);
		}else{
			obj.transform.FindChild("Info/Max").gameObject.SetActive(false);
		}
		// The three percentages all come from the level table row for (LV, BoxID), so a box
		// without level data for that level fails here.
		obj.transform.FindChild("Info/BoxTouchCount").GetComponent<UILabel>().text = DataReader.Instance.GetBoxLevelData(LV ,data.BoxID).BoxTouchCount + "%";
		obj.transform.FindChild("Info/WeaponTouchCount").GetComponent<UILabel>().text = DataReader.Instance.GetBoxLevelData(LV, data.BoxID).WeaponTouchCount + "%";
		obj.transform.FindChild("Info/CriticalCount").GetComponent<UILabel>().text = DataReader.Instance.GetBoxLevelData(LV, data.BoxID).FeverCritical + "%";
		obj.transform.FindChild("Info/CashCount").GetComponent<UILabel>().text = data.BuyPrice.ToString("N0");
		obj.transform.FindChild("Info/NameBack/Name").GetComponent<UILabel>().text = data.BoxName;
		
		obj.transform.FindChild("Btn/BtnImage").gameObject.name = obj.name;
		
		PromoteBtnChange(obj,data);
	}

	public void PromoteBtnChange(GameObject obj, PromoteBoxData data)
	{
		GameObject btn = obj.transform.FindChild("Btn").gameObject;
		int IsEquip = 0;
		// A box counts as equipped when its BoxID equals the bLevel entry at
		// UserData.PromoteBoxIndex.
		if(data.BoxID == UserData.bLevel[UserData.PromoteBoxIndex].BoxID)
		{//Equip Promote Box
			IsEquip = 1;
		}
		// "Btn/" + data.ID and "Btn/" + obj.name point to the same child, because the row and its
		// button image are both named after the promote ID.
		if(IsEquip == 0)
		{//Not Use
			obj.transform.FindChild("Btn/" + data.ID).GetComponent<UISprite>().spriteName = "common_04";
			obj.transform.FindChild("Btn/BtnLabel").GetComponent<UILabel>().text = "구매";

			// Not equipped but found in UserBoxLevel: the row switches from the buy look to the
			// owned look (common_07 sprite, raise label, Possess marker).
			for (int i = 0; i < DataManager.Instance.UserBoxLevel.Count; i++) {
				if(data.BoxID == DataManager.Instance.UserBoxLevel[i].BoxID)
				{//Possess
					//Btn Text Change
					obj.transform.FindChild("Btn/" + obj.name).GetComponent<UISprite>().spriteName = "common_07";
					obj.transform.FindChild("Btn/BtnLabel").GetComponent<UILabel>().text = "육성";
					//Point Change
					obj.transform.FindChild("Item/Equip").gameObject.SetActive(false);
					obj.transform.FindChild("Item/Possess").gameObject.SetActive(true);
				}
			}
		}
		else if(IsEquip == 1)
		{//Use (강화중)
			//Btn Text Change
			obj.transform.FindChild("Btn/" + data.ID).GetComponent<UISprite>().spriteName = "common_08";
			obj.transform.FindChild("Btn/BtnLabel").GetComponent<UILabel>().text = "육성중";

			//Point Change
			obj.transform.FindChild("Item/Equip").gameObject.SetActive(true);
			obj.transform.FindChild("Item/Possess").gameObject.SetActive(false);

			// After marking this row as equipped, every other listed row whose box the user owns
			// is reset to the owned look, so a previously equipped row loses its Equip marker.
			// Example: equipping BoxID 1005 resets the row for an owned 1003 box.
			for (int j = 0; j < PromoteBoxList.Count; j++) {
				for (int k = 0; k < DataManager.Instance.UserBoxLevel.Count; k++) {
					//Point UP PromoteBoxList[j]->ID = 5001, PromoteBoxList[j]->BoxID = 1005  V.S UserBoxLevel[k]->BoxID = 1005
					if((data.BoxID != DataManager.Instance.UserBoxLevel[k].BoxID) && (DataReader.Instance.GetPromoteBoxData(int.Parse(PromoteBoxList[j].name)).BoxID == DataManager.Instance.UserBoxLevel[k].BoxID))
					{//Possess
						//Btn Text Change
						PromoteBoxList[j].transform.FindChild("Btn/" + PromoteBoxList[j].name).GetComponent<UISprite>().spriteName = "common_07";
						PromoteBoxList[j].transform.FindChild("Btn/BtnLabel").GetComponent<UILabel>().text = "육성";
						//Point Change
						PromoteBoxList[j].transform.FindChild("Item/Equip").gameObject.SetActive(false);
						PromoteBoxList[j].transform.FindChild("Item/Possess").gameObject.SetActive(true);
					}
				}
			}
		}
	}

	public void BuyPromoteBox(GameObject obj)
	{
		// The clicked button is named after the promote ID, which is parsed and resolved to its
		// PromoteBoxData.
		PromoteBoxData data = DataReader.Instance.GetPromoteBoxData(int.Parse(obj.name));
		bool PossessState = false;
		for(int i = 0; i < DataManager.Instance.UserBoxLevel.Count; i++)
		{
			if(DataManager.Instance.UserBoxLevel[i].BoxID == data.BoxID)
			{//Possess BoxID
				PossessState = true;
				// Selecting an owned box stores its UserBoxLevel index in both DataManager and
				// UserData, so the PromoteBtnChange call below sees it as the equipped box.
				DataManager.Instance.PromoteBoxIndex = UserData.PromoteBoxIndex = i;
				break;
			}
		}

		BuyPromoteBoxBtn = obj.transform.parent.parent.gameObject;
		
		// Unowned boxes go through the buy popup with their ID saved; owned boxes are only
		// re-equipped and the row buttons are refreshed, with no popup and no click sound.
		if(!PossessState)
		{//Not Possess
			SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
			BuyPromoteBoxID = int.Parse(obj.name);	//Save ClickBtnID
			PopupControl.Instance.BuyPopup();		//Buy Option Popup
		}else{//Shop UI Set(Promote -> Set)
			PromoteBtnChange(BuyPromoteBoxBtn,data);
		}
	}

	/** for - Box **/
	public void BuyBox(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		
		// int.Parse relies on BoxUISet having renamed the button to a numeric ID; any other name
		// throws FormatException.
		BuyBoxID = int.Parse(obj.name);	//Save ClickBtnID
		BuyCountType = BUY_COUNT_TYPE.ONE;
		PopupControl.Instance.BuyPopup();		//Buy Option Popup
	}
	
	public void TenBuyBox(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		
		BuyBoxID = int.Parse(obj.name);	//Save ClickBtnID
		// Same as BuyBox except for the TEN count, which the popup can read from BuyCountType.
		BuyCountType = BUY_COUNT_TYPE.TEN;
		PopupControl.Instance.BuyPopup();		//Buy Option Popup
	}

	public void BoxListInit()
	{//Do Ragen Click
		// NGUITools.Destroy removes each row before the list is cleared, so the list never keeps
		// references to destroyed objects.
		for(int i = 0; i < BoxList.Count; i++)
			NGUITools.Destroy(BoxList[i]);
		BoxList.Clear();
	}

	public void PromoteBoxListInit()
	{
		for(int i = 0; i < PromoteBoxList.Count; i++)
			NGUITools.Destroy(PromoteBoxList[i]);
		PromoteBoxList.Clear();
	}

	public void BoxDataInit()
	{
		BoxDataList.Clear();
	}

	public void PromoteBoxDataInit()
	{
		PromoteBoxDataList.Clear();
	}
	
	/************************
	 * Menu - Implement
	 ***********************/
	public void ShopImplementSet()
	{
		// Same lookup pattern as the box tab, using the second tab window.
		ImplementScrollView = TapWindow[1].transform.FindChild("ScrollView").GetComponent<UIScrollView>();	
		ImplementGrid = TapWindow[1].transform.FindChild("ScrollView/Center").GetComponent<UIGrid>();

		ImplementDataInit();

		//DataSet
		foreach (var item in DataReader.Instance.ImplementDataList) {
			// Implement ID 2000 is left out of the shop list.
			if(item.ID != 2000)
				ImplementDataList.Add(item);
		}
	}

	public void ShopImplementUI()
	{
		BtnState = BtnName.IMPLEMENT;
		ChangeWindow(BtnState);	//Menu Set Window State
		ImplementListInit();

		//Create Box UI 
		for(int i = 0; i < ImplementDataList.Count; i++)
		{
			GameObject obj = NGUITools.AddChild(ImplementGrid.gameObject, ImplementObject);
			obj.SetActive(true);
			// Example: grade 3 and ID 2005 give the name "3_2005"; the button itself is looked up
			// by ID, not by this name.
			obj.name = ImplementDataList[i].Grade + "_" + ImplementDataList[i].ID.ToString();	//Sort BoxUI by Sort Index

			ImplementUISet(obj, ImplementDataList[i].ID);

			UIEventListener.Get(obj.transform.FindChild("Btn/" + ImplementDataList[i].ID).gameObject).onClick = BuyImplement;

			ImplementList.Add(obj);
		}
		//Set UI
		if(ImplementList.Count < 4)
		{//Item < 4 -> ScrollView Off
			for(int i = 0; i < ImplementList.Count; i++)
			{
				ImplementList[i].GetComponent<UIDragScrollView>().enabled = false;
			}
		}
		if(ImplementScrollView.GetComponent<SpringPanel>() != null)
		{
			ImplementScrollView.GetComponent<SpringPanel>().enabled = true;
			// Implement rows spring back to a different offset than the other tabs' rows.
			ImplementScrollView.GetComponent<SpringPanel>().target = new Vector3(0, 222, 0);
		}
		
		ImplementGrid.repositionNow = true;
		ImplementGrid.Reposition();
	}

	public void ImplementUISet(GameObject obj, int ID)
	{//UI Text Setting
		ImplementData data = DataReader.Instance.GetImplementData(ID);

		obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().spriteName = data.Image;
		obj.transform.FindChild("Info/MinusCount").GetComponent<UILabel>().text = data.TouchCount.ToString()  + "회";
		obj.transform.FindChild("Info/TouchCount").GetComponent<UILabel>().text = data.UseCount.ToString() + "회";
		obj.transform.FindChild("Info/TimeCount").GetComponent<UILabel>().text = data.Critical + "%";
		obj.transform.FindChild("Info/CashCount").GetComponent<UILabel>().text = data.Cost.ToString("N0");
		obj.transform.FindChild("Info/NameBack/Name").GetComponent<UILabel>().text = data.Name;
		
		// Renaming the button image to the ID is what lets the following "Btn/" + ID lookup and
		// BuyImplement's int.Parse work.
		obj.transform.FindChild("Btn/BtnImage").gameObject.name = ID.ToString();
	}
	
	public void BuyImplement(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		
		BuyImplementID = int.Parse(obj.name);	//Save ClickBtnID
		PopupControl.Instance.BuyPopup();		//Buy Option Popup
	}
	
	public void ImplementListInit()
	{//Do Ragen Click
		for(int i = 0; i < ImplementList.Count; i++)
			NGUITools.Destroy(ImplementList[i]);
		ImplementList.Clear();
	}
	
	public void ImplementDataInit()
	{
		ImplementDataList.Clear();
	}
	
	/************************
	 * Menu - EtcItem
	 ***********************/
	public void ShopEtcSet()
	{
		// Etc items are taken from ShopEtcDataList without filtering.
		EtcItemScrollView = TapWindow[2].transform.FindChild("ScrollView").GetComponent<UIScrollView>();	
		EtcItemGrid = TapWindow[2].transform.FindChild("ScrollView/Center").GetComponent<UIGrid>();
		
		EtcItemDataInit();
		
		//DataSet
		foreach (var item in DataReader.Instance.ShopEtcDataList) {
			EtcItemDataList.Add(item);
		}
	}
	
	public void ShopEtcItemUI()
	{
		BtnState = BtnName.ETC;
		ChangeWindow(BtnState);	//Menu Set Window State
		EtcItemListInit();
		
		//Create Box UI 
		for(int i = 0; i < EtcItemDataList.Count; i++)
		{
			GameObject obj = NGUITools.AddChild(EtcItemGrid.gameObject, EtcItemObject);
			obj.SetActive(true);
			// The row is named after the ID; EtcItemUISet copies that name onto the button so the
			// "Btn/" + obj.name lookup and BuyEtcItem's parse both use it.
			obj.name = EtcItemDataList[i].ID.ToString();
			
			EtcItemUISet(obj, EtcItemDataList[i].ID);
			
			UIEventListener.Get(obj.transform.FindChild("Btn/" + obj.name).gameObject).onClick = BuyEtcItem;
			
			EtcItemList.Add(obj);
		}
		//Set UI
		if(EtcItemList.Count < 4)
		{//Item < 4 -> ScrollView Off
			for(int i = 0; i < EtcItemList.Count; i++)
			{
				EtcItemList[i].GetComponent<UIDragScrollView>().enabled = false;
			}
		}
		if(EtcItemScrollView.GetComponent<SpringPanel>() != null)
		{
			EtcItemScrollView.GetComponent<SpringPanel>().enabled = true;
			EtcItemScrollView.GetComponent<SpringPanel>().target = new Vector3(0, 160, 0);
		}
		
		EtcItemGrid.repositionNow = true;
		EtcItemGrid.Reposition();
	}
	
	public void EtcItemUISet(GameObject obj, int ID)
	{//UI Text Setting
		ShopEtcData data = DataReader.Instance.GetEtcItemData(ID);

		obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().spriteName = data.Image;
		// The sprite is snapped after its name is set, so it is resized to match the new image.
		GameManager.UISpriteSnap(obj.transform.FindChild("Item/ItemImg").gameObject);
		obj.transform.FindChild("Info/NameBack/Name").GetComponent<UILabel>().text = data.Name;
		obj.transform.FindChild("Info/InfoLabel").GetComponent<UILabel>().text = data.Explain;
		obj.transform.FindChild("Info/CashCount").GetComponent<UILabel>().text = data.Cost.ToString("N0");
		
		obj.transform.FindChild("Btn/BtnImage").gameObject.name = obj.name;
	}
	
	public void BuyEtcItem(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);

		// Stores the whole data record rather than an ID, so the etc popup gets the resolved item.
		SelectEctData = DataReader.Instance.GetEtcItemData(int.Parse(obj.name));
		PopupControl.Instance.EtcItemBuyPopup();		//Buy Option Popup
	}
	
	public void EtcItemListInit()
	{//Do Ragen Click
		for(int i = 0; i < EtcItemList.Count; i++)
			NGUITools.Destroy(EtcItemList[i]);
		EtcItemList.Clear();
	}
	
	public void EtcItemDataInit()
	{
		EtcItemDataList.Clear();
	}

	/***************************
	 * Menu - Goods(Coin Box)
	 **************************/

	public void ShopGoodsSet()
	{
		// A single scroll view and grid on the fourth tab window serve both the Goods and the
		// A_Heart sub tabs.
		GoodsScrollView = TapWindow[3].transform.FindChild("ScrollView").GetComponent<UIScrollView>();	
		GoodsGrid = TapWindow[3].transform.FindChild("ScrollView/Center").GetComponent<UIGrid>();
		
		GoodsDataInit();
		
		foreach (var item in DataReader.Instance.ShopDataList) {
			// Type 0 rows go to the coin list; types 1 and 3 go to the A_Heart list only when
			// BuyState is 1; all other types are dropped.
			if(item.Type == 0)	//Goods
				GoodsDataList.Add(item);
			else if(item.Type == 1 || item.Type == 3){	//Print Count 1
				if(item.BuyState == 1)
					A_HeartDataList.Add(item);
			}
		}
	}
	
	public void ShopCoin_TapBtnClick(GameObject obj)
	{
		// Only the "Box" and "A_Heart" names change the sub tab; any other name rebuilds with the
		// current CoinTapState.
		if(obj.name == "Box")
			GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.BOX;
		else if(obj.name == "A_Heart")
			GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.A_Heart;

		ShopCoinList();
	}

	void SetShopGoodsTapBtnUI(){
		for(int i = 0; i < 2; i++)
		{
			// Index i is cast to GameSceneScript.CoinTapName, so Coin_TapBtn order must match that
			// enum's first two values.
			if(GameSceneScript.Instance.CoinTapState == (GameSceneScript.CoinTapName)i)
			{
				Coin_TapBtn[i].transform.FindChild("back_off").gameObject.SetActive(false);
				Coin_TapBtn[i].transform.FindChild("Label_off").gameObject.SetActive(false);
				Coin_TapBtn[i].transform.FindChild("Label_on").gameObject.SetActive(true);
				Coin_TapBtn[i].transform.FindChild("back_on").gameObject.SetActive(true);
			}else{
				Coin_TapBtn[i].transform.FindChild("back_off").gameObject.SetActive(true);
				Coin_TapBtn[i].transform.FindChild("Label_off").gameObject.SetActive(true);
				Coin_TapBtn[i].transform.FindChild("Label_on").gameObject.SetActive(false);
				Coin_TapBtn[i].transform.FindChild("back_on").gameObject.SetActive(false);
			}
		}
	}

	public void ShopCoinList()
	{
		// Both row lists are destroyed here because the two sub tabs share GoodsGrid; ShopGoodsUI
		// and Shop_A_HeartUI do not clear the rows themselves.
		GoodsListInit();
		A_HeartListInit();
		
		if(GameSceneScript.Instance.CoinTapState == GameSceneScript.CoinTapName.BOX)
		{
			ShopGoodsUI();
		}
		else if(GameSceneScript.Instance.CoinTapState == GameSceneScript.CoinTapName.A_Heart)
		{
			Shop_A_HeartUI();
		}
		SetShopGoodsTapBtnUI();
	}
	
	public void ShopGoodsUI()
	{
		BtnState = BtnName.GOODS;
		// Setting CoinTapState here keeps the shared sub-tab state consistent when this method is
		// called directly instead of through ShopCoinList.
		GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.BOX;
		ChangeWindow(BtnState);	//Menu Set Window State
		
		//Create Box UI 
		for(int i = 0; i < GoodsDataList.Count; i++)
		{
			GameObject obj = NGUITools.AddChild(GoodsGrid.gameObject, GoodsObject);
			obj.SetActive(true);
			obj.name = GoodsDataList[i].ID.ToString(); 
			
			GoodsUISet(obj, GoodsDataList[i].ID);
			
			UIEventListener.Get(obj.transform.FindChild("Btn/" + obj.name).gameObject).onClick = BuyGoods;
			
			GoodsList.Add(obj);
		}
		//Set UI
		if(GoodsList.Count < 4)
		{//Item < 4 -> ScrollView Off
			for(int i = 0; i < GoodsList.Count; i++)
			{
				GoodsList[i].GetComponent<UIDragScrollView>().enabled = false;
			}
		}
		if(GoodsScrollView.GetComponent<SpringPanel>() != null)
		{
			GoodsScrollView.GetComponent<SpringPanel>().enabled = true;
			GoodsScrollView.GetComponent<SpringPanel>().target = new Vector3(0, 160, 0);
		}
		
		GoodsGrid.repositionNow = true;
		GoodsGrid.Reposition();
	}

	public void Shop_A_HeartUI()
	{
		BtnState = BtnName.GOODS;
		GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.A_Heart;
		ChangeWindow(BtnState);	//Menu Set Window State

		for(int i = 0; i < A_HeartDataList.Count; i++)
		{
			// A package whose ID appears in UserData.BuyPackageList is skipped, so bought packages
			// do not get a row.
			bool isNotBought = true;
			for(int j = 0; j < UserData.BuyPackageList.Count; j++)
			{
				if(A_HeartDataList[i].ID == UserData.BuyPackageList[j].ID)
					isNotBought = false;
			}

			if(isNotBought)
			{
				GameObject obj = NGUITools.AddChild(GoodsGrid.gameObject, A_HeratObject);
				obj.SetActive(true);
				// For Type 1 the format becomes "{0:100}", where the leading 1 is a literal, so i
				// = 3 gives "103"; Type 3 uses "000" and gives "003". In text order, Type 3 names
				// therefore come before Type 1 names.
				if(A_HeartDataList[i].Type == 1)
					obj.name = string.Format("{0:" + A_HeartDataList[i].Type + "00}", i);
				else
					obj.name = string.Format("{0:000}", i);
				
				// GoodsUISet renames the button to the ShopData ID before the "Btn/" + ID lookup
				// below, which is why that lookup uses the ID instead of the row name.
				GoodsUISet(obj, A_HeartDataList[i].ID);
				
				UIEventListener.Get(obj.transform.FindChild("Btn/" + A_HeartDataList[i].ID).gameObject).onClick = BuyGoods;
				A_HeartList.Add(obj);
			}
		}
		if(A_HeartList.Count < 4)
		{//Item < 4 -> ScrollView Off
			for(int i = 0; i < A_HeartList.Count; i++)
			{
				A_HeartList[i].GetComponent<UIDragScrollView>().enabled = false;
			}
		}
		if(GoodsScrollView.GetComponent<SpringPanel>() != null)
		{
			GoodsScrollView.GetComponent<SpringPanel>().enabled = true;
			GoodsScrollView.GetComponent<SpringPanel>().target = new Vector3(0, 160, 0);
		}

		GoodsGrid.repositionNow = true;
		GoodsGrid.Reposition();
	}

	public void GetShopPackageBuy()
	{//Store Purchase Form
		// Clears and rebuilds the A_Heart rows so that packages now listed in BuyPackageList drop
		// out, then refreshes the sub-tab buttons.
		A_HeartListInit();
		Shop_A_HeartUI();
		SetShopGoodsTapBtnUI();
	}

	public void GoodsUISet(GameObject obj, int ID)
	{//UI Text Setting
		ShopData data = DataReader.Instance.GetShopData(ID);
		
		// Types 0, 1 and 3 each get their own label layout; for any other type only the badge,
		// image, price and button name below are set.
		if(data.Type == 0)
		{//Goods
			obj.transform.FindChild("Info/BoxLabel").GetComponent<UILabel>().text = "코인";
			obj.transform.FindChild("Info/BoxCount").GetComponent<UILabel>().text = "x" + data.GetGoods.ToString("N0") + "개";
		}
		else if(data.Type == 1)
		{
			// The offset from 20005 controls the highlight effect: ID 20007 gives 2 and shows it,
			// while 20006 gives 1 and hides it.
			int GetCount = data.ID - 20005;
			obj.transform.FindChild("Info/BoxLabel").GetComponent<UILabel>().text = "하트석";
			obj.transform.FindChild("Info/BoxCount").GetComponent<UILabel>().text = "x" + data.GetGoods.ToString("N0") + "개";
			if(GetCount >= 2)
			{
				obj.transform.FindChild("Item/Effect").gameObject.SetActive(true);
			}else{
				obj.transform.FindChild("Item/Effect").gameObject.SetActive(false);
			}
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().width = 190;
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().height = 176;
			

		}else if(data.Type == 3)
		{
			obj.transform.FindChild("Info/BoxLabel").gameObject.SetActive(false);
			obj.transform.FindChild("Info/BoxCount").gameObject.SetActive(false);
			obj.transform.FindChild("Info/Package").gameObject.SetActive(true);
			obj.transform.FindChild("Info/Package/Label").GetComponent<UILabel>().text = "하트석x" + data.GetGoods + "\n" + "+" + data.BonusItemName + "\n" + BuyGetCoin(data);
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().width = 223;
			obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().height = 162;
			obj.transform.FindChild("Item/Package").gameObject.SetActive(true);
			// Only costs of 2000, 5000 and 10000 choose a package icon; any other cost keeps the
			// prefab's sprite.
			if(data.Cost == 2000)
			{
				obj.transform.FindChild("Item/Package").GetComponent<UISprite>().spriteName = "2000package_icon";
			}else if(data.Cost == 5000)
			{
				obj.transform.FindChild("Item/Package").GetComponent<UISprite>().spriteName = "5000package_icon";
			}else if(data.Cost == 10000)
			{
				obj.transform.FindChild("Item/Package").GetComponent<UISprite>().spriteName = "10000package_icon";
			}
			obj.transform.FindChild("Item/Effect").gameObject.SetActive(true);

		}

		// A non-zero Percent shows the bonus badge with that value; zero hides it.
		if(data.Percent != 0)
		{
			obj.transform.FindChild("Info/plus").gameObject.SetActive(true);
			obj.transform.FindChild("Info/plus/Label").GetComponent<UILabel>().text = data.Percent + "%";
		}else{
			obj.transform.FindChild("Info/plus").gameObject.SetActive(false);
		}
		
		obj.transform.FindChild("Item/ItemImg").GetComponent<UISprite>().spriteName = data.Image;
		obj.transform.FindChild("Info/CashCount").GetComponent<UILabel>().text = data.Cost.ToString("N0");
		obj.transform.FindChild("Btn/BtnImage").gameObject.name = ID.ToString();
	}

	public string BuyGetCoin(ShopData data)
	{
		// Builds one line per bonus ID that GetShopData resolves: the first line starts with "+"
		// and each later one with "\n+". Example: "20001,20002" with both found gives
		// "+NameA\n+NameB"; IDs not found are skipped.
		string GetText = string.Empty;
		// Each comma-separated part must be an integer, because int.Parse throws FormatException
		// on anything else.
		string[] ItemID = data.BonusItemID.Split(',');
		int foundCount = 0;
		for (int i = 0; i < ItemID.Length; i++) {
			if(DataReader.Instance.GetShopData(int.Parse(ItemID[i])) != null)
			{
				if(foundCount == 0){
					GetText = "+" + DataReader.Instance.GetShopData(int.Parse(ItemID[i])).Name;	//하트석pX4 이런식
				}else{
					GetText += "\n+" + DataReader.Instance.GetShopData(int.Parse(ItemID[i])).Name;
				}
				foundCount++;
			}
		}
		return GetText;
	}

	public void BuyGoods(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		
		// The button was renamed to the ShopData ID in GoodsUISet, so coin goods and A_Heart
		// packages both arrive here with a parseable ID.
		BuyGoodsID = int.Parse(obj.name);	//Save ClickBtnID
		PopupControl.Instance.BuyPopup();		//Buy Option Popup
	}
	
	public void GoodsListInit()
	{//Do Ragen Click
		for(int i = 0; i < GoodsList.Count; i++)
			NGUITools.Destroy(GoodsList[i]);
		GoodsList.Clear();
	}

	public void A_HeartListInit()
	{
		for(int i = 0; i < A_HeartList.Count; i++)
			NGUITools.Destroy(A_HeartList[i]);
		A_HeartList.Clear();
	}
	
	public void GoodsDataInit()
	{
		GoodsDataList.Clear();
		A_HeartDataList.Clear();
	}

	/***************************
	 * Main Menu(HUD)
	 **************************/
	
	public void ChangeWindow(BtnName State)
	{//Open Menu Window
		// Activates only the tab window whose index equals State and deactivates the rest; NONE
		// (4) leaves every window hidden.
		for(int i = 0; i < TapWindow.Length; i++)
		{
			if(i == (int)State)
			{
				TapWindow[i].SetActive(true);
			}else{
				TapWindow[i].SetActive(false);
			}
		}
	}

	private void MoveUpWindow()
	{
		// The window first jumps to y = -1200 and iTween then moves it in local space to the
		// origin over 1.5 seconds, so it slides up each time the shop opens.
		ShopWindow.transform.localPosition = new Vector3(0 , -1200, 0);

		Hashtable tween = new Hashtable();
		tween.Add("position", new Vector3(0 , 0, 0));
		tween.Add("islocal",true);
		tween.Add("time",1.5f);
		tween.Add("easetype", iTween.EaseType.easeInOutQuart);
		iTween.MoveTo(ShopWindow,tween);
	}
	
	public void MoveDownWindow()
	{
		// The reverse of MoveUpWindow: it snaps to the origin and slides down to y = -1200 over
		// the same 1.5 seconds and easing.
		ShopWindow.transform.localPosition = new Vector3(0 , 0, 0);
		
		Hashtable tween = new Hashtable();
		tween.Add("position", new Vector3(0 , -1200, 0));
		tween.Add("islocal",true);
		tween.Add("time",1.5f);
		tween.Add("easetype", iTween.EaseType.easeInOutQuart);

		iTween.MoveTo(ShopWindow,tween);
	}
}
