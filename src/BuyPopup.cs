/*
 * Fills a purchase confirmation popup from the selection held by ShopSc and carries out the
 * purchase when OK is pressed. OnEnable runs GetItemSet, which reads ShopSc's button state, box
 * type, count type and chosen ID, sets the image, name, price and currency icon, and stores Type,
 * ID, SaveCost and SaveJewel. OkClick branches on those stored values, not on the display. Type 0
 * buys boxes with coins or jewels, Type 1 buys implements with coins, and Type 3 either trades
 * jewels for coins or starts a real-money purchase. When the balance is short, this popup closes
 * and PopupControl opens the exception popup after CoinTapState is set, so that popup can choose
 * its text.
 */
using UnityEngine;


public class BuyPopup : MonoBehaviour {

	private static BuyPopup _Instance;
	/// <summary>
	/// Finds the component in the scene on first use, and again whenever the cached one has been
	/// destroyed, because Unity's object test treats a destroyed object as false.
	/// </summary>
	public static BuyPopup Instance
    {
        get
        {
            if (!_Instance)
            {
                _Instance = FindObjectOfType(typeof(BuyPopup)) as BuyPopup;
            }
            return _Instance;
        }
    }

	public GameObject CancelBtn;
	public GameObject OkBtn;
	public GameObject BackBtn;

	public UISprite ItemImage;
	public UILabel ItemName;
	public UILabel StateLabel;

	public UISprite CashImage;
	public UILabel CashCost;

	public UIAtlas Store_Atlas;
	public UIAtlas[] Box_Atlas = new UIAtlas[12];
	public UIAtlas Implement_Atlas;

	public GameObject Jewel; //cash -> Jewel

	/// <summary>
	/// GetItemSet sets this to 0 for boxes, 1 for implements and 3 for goods, and OkClick branches
	/// on it.
	/// </summary>
	public int Type;
	/// <summary>
	/// These prices are captured when the popup opens. For a ten-box purchase both hold ten times
	/// the box cost, so OkClick can check whichever currency the box uses.
	/// </summary>
	public int SaveCost;
	public int SaveJewel;
	public int ID;
	public BoxData boxData;
	public UISprite Package;

	/// <summary>
	/// The handlers are reassigned on every enable. Showing the popup again therefore refreshes the
	/// data, and each assignment replaces the click callback instead of adding another.
	/// </summary>
	void OnEnable()
	{
		GetItemSet();
		UIEventListener.Get(CancelBtn).onClick = CancelClick;
		UIEventListener.Get(OkBtn).onClick = OkClick;
		UIEventListener.Get(BackBtn).onClick = BackClick;
	}


	private void GetItemSet()
	{
		int atlasIndex = 0;
		if(ShopSc.Instance.BtnState == ShopSc.BtnName.BOX)
		{
			if(ShopSc.Instance.BoxType == ShopSc.BOXTYPE.BOX)
			{
				Type = 0;
				ID = ShopSc.Instance.BuyBoxID;
				boxData = DataReader.Instance.GetBoxData(ID);
				// The atlas slot is the ID minus 1000. ID 1003 gives index 3 and Box_Atlas[3]. ID
				// 1100 gives 100, which goes to the else branch, using Box_Atlas[10] and a
				// different state label.
				atlasIndex = ID - 1000;

				if(atlasIndex < 100)
				{
					ItemImage.atlas = Box_Atlas[atlasIndex];
					StateLabel.text = UIString.StringData(101); // 구매
				}
				else
				{
					ItemImage.atlas = Box_Atlas[10];
					StateLabel.text = UIString.StringData(110);

				}

				ItemImage.spriteName = boxData.Image;
				ItemImage.gameObject.transform.localPosition = new Vector3(0, 71, 0);
				ItemImage.width = 321;
				ItemImage.height = 278;
				ItemName.text = boxData.Name;

				CashImage.spriteName = "coin_icon";
				CashImage.width = 45;
				CashImage.height = 45;
				
				// Worked example: a Cost of 500 with TEN shows "5,000", because N0 adds group
				// separators for the current culture, and stores 5000 in both SaveCost and
				// SaveJewel. A count type that is neither ONE nor TEN keeps the prices from the
				// previous opening.
				if(ShopSc.Instance.BuyCountType == ShopSc.BUY_COUNT_TYPE.ONE)
				{
					CashCost.text = boxData.Cost.ToString("N0");
					SaveCost = boxData.Cost;
					SaveJewel = boxData.Cost;
				}
				else if(ShopSc.Instance.BuyCountType == ShopSc.BUY_COUNT_TYPE.TEN)
				{
					CashCost.text = (boxData.Cost * 10).ToString("N0");
					SaveCost = boxData.Cost * 10;
					SaveJewel = boxData.Cost * 10;
				}

				

				// GoodsType 0 shows the coin icon. Any other value shows the jewel object instead.
				if(boxData.GoodsType == 0)
				{
					CashImage.gameObject.SetActive(true);
					Jewel.SetActive(false);
				}
				else
				{
					CashImage.gameObject.SetActive(false);
					Jewel.SetActive(true);
				}
			}
			else if(ShopSc.Instance.BoxType == ShopSc.BOXTYPE.PROMOTE)
			{
				// Promote boxes are priced only in jewels. Only SaveJewel is set, the jewel icon
				// is shown, and the atlas slot is fixed at 11.
				Type = 0;
				PromoteBoxData data = DataReader.Instance.GetPromoteBoxData(ShopSc.Instance.BuyPromoteBoxID);
				ID = data.BoxID;
				atlasIndex = ID - 1000;

				ItemImage.atlas = Box_Atlas[11];
				ItemImage.spriteName = data.BoxImage;
				ItemImage.gameObject.transform.localPosition = new Vector3(0, 71, 0);
				ItemImage.width = 368;
				ItemImage.height = 244;
				ItemName.text = data.BoxName;

				CashCost.text = data.BuyPrice.ToString("N0");
				SaveJewel = data.BuyPrice;

				StateLabel.text = data.BoxName + " " + UIString.StringData(108);

				CashImage.gameObject.SetActive(false);
				Jewel.SetActive(true);
			}
		}
		else if(ShopSc.Instance.BtnState == ShopSc.BtnName.IMPLEMENT)
		{
			Type = 1;
			ID = ShopSc.Instance.BuyImplementID;
			ItemImage.atlas = Implement_Atlas;
			ItemImage.spriteName = DataReader.Instance.GetImplementData(ID).Image;
			ItemImage.gameObject.transform.localPosition = new Vector3(0, 71, 0);
			ItemImage.width = 300;
			ItemImage.height = 300;
			ItemName.text = DataReader.Instance.GetImplementData(ID).Name;

			CashImage.spriteName = "coin_icon";
			CashImage.width = 45;
			CashImage.height = 45;
			CashCost.text = DataReader.Instance.GetImplementData(ID).Cost.ToString("N0");
			SaveCost = DataReader.Instance.GetImplementData(ID).Cost;
			StateLabel.text = UIString.StringData(101); // 구매
			
			CashImage.gameObject.SetActive(true);
			Jewel.SetActive(false);
		}
		else if(ShopSc.Instance.BtnState == ShopSc.BtnName.GOODS)
		{
			Type = 3;
			ID = ShopSc.Instance.BuyGoodsID;
			ItemImage.atlas = Store_Atlas;
			ShopData data = DataReader.Instance.GetShopData(ID);
			ItemImage.spriteName = data.Image;

			ItemName.text = data.Name;
			CashCost.text = data.Cost.ToString("N0");
			StateLabel.text = UIString.StringData(105); // 충전

			// In the coin tab the goods cost jewels, so the jewel icon shows. In the A_Heart tab
			// the price is real money, so the cash icon shows.
			if(GameSceneScript.Instance.CoinTapState == GameSceneScript.CoinTapName.BOX)
			{
				ItemImage.gameObject.transform.localPosition = new Vector3(0, 71, 0);
				ItemImage.width = 301;
				ItemImage.height = 236;
				Jewel.SetActive(true);
				CashImage.gameObject.SetActive(false);
			}
			else if(GameSceneScript.Instance.CoinTapState == GameSceneScript.CoinTapName.A_Heart)
			{
				//1 : 캐쉬충전, 2: 할부충전, 3:패키지
				ItemImage.gameObject.transform.localPosition = new Vector3(0, 71, 0);
				// GoodsBuyType is written to ShopSc as shared state. A Type 2 entry leaves both it
				// and the image size as they were.
				if(data.Type == 1){ // 캐쉬충전
					ShopSc.Instance.GoodsBuyType = ShopSc.GOODS_BUY_TYPE.NONE;
					ItemImage.width = 264;
					ItemImage.height = 246;
				} else if(data.Type == 3){ // 패키지
					ShopSc.Instance.GoodsBuyType = ShopSc.GOODS_BUY_TYPE.PACKAGE;
					ItemImage.width = 297;
					ItemImage.height = 216;
					Package.gameObject.SetActive(true);
					// The package badge is picked by exact cost. Any other cost keeps whatever
					// sprite Package already had.
					if(data.Cost == 2000){
						Package.spriteName = "2000package_icon";
					}else if(data.Cost == 5000){
						Package.spriteName = "5000package_icon";
					}else if(data.Cost == 10000){
						Package.spriteName = "10000package_icon";
					}

				}
				Jewel.SetActive(false);
				CashImage.gameObject.SetActive(true);
				CashImage.spriteName = "cash_icon";
				CashImage.width = 52;
				CashImage.height = 58;
			}
		}
	}

	private void CancelClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		PopupControl.Instance.PopupDestroy();
	}

	/// <summary>
	/// Balance checks use strict greater-than, so an exact balance is enough: with 500 coins, a
	/// 500-coin box goes through and leaves 0.
	/// </summary>
	private void OkClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BUY);
		//(1)	상자

		if(Type == 0)
		{
			if(ShopSc.Instance.BoxType == ShopSc.BOXTYPE.BOX)
			{
				if(boxData.GoodsType == 0)
				{
					// CoinTapState is set before the balance check because ExceptionPopup reads it
					// to pick its message. A coin shortfall sets A_Heart and a jewel shortfall
					// sets BOX.
					GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.A_Heart;
					if(SaveCost > UserData.Coin)
					{
						PopupControl.Instance.PopupDestroy();
						PopupControl.Instance.ExceptionPopup();
						return;
					}
					else
					{
						UserData.Coin -= SaveCost;
					}
				}
				else if(boxData.GoodsType == 1)
				{
					GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.BOX;
					if(SaveJewel > UserData.Jewel)
					{
						PopupControl.Instance.PopupDestroy();
						PopupControl.Instance.ExceptionPopup();
						return;
					}
					else
					{
						UserData.Jewel -= SaveJewel;
					}
				}	

				// Mission 0 progress and the box record are saved before branching on MinGrade.
				// Both therefore happen whether the box opens through the magic popup or is
				// equipped directly.
				MissionManager.OneDayMissionCheck(0, true);
				DataManager.BoxInfoCheckSave(boxData.ID, 0);
				// A MinGrade of 100 or 101 opens the magic box popup, then sets its box ID and its
				// TYPE from the currency and the count. This path never calls PopupDestroy, unlike
				// the direct equip path.
				if(boxData.MinGrade == 100 || boxData.MinGrade == 101)
				{
					PopupControl.Instance.MagicBoxPopup();
					MagicSc.Instance.MageBoxID = ID;

					if(boxData.GoodsType == 0)
					{
						MagicSc.Instance.type = MagicSc.TYPE.BOX;

						if(ShopSc.Instance.BuyCountType == ShopSc.BUY_COUNT_TYPE.TEN)
						{
							MagicSc.Instance.type = MagicSc.TYPE.TEN_BOX;
						}
						
					}
					else if(boxData.GoodsType == 1)
					{
						MagicSc.Instance.type = MagicSc.TYPE.A_HEART;

						if(ShopSc.Instance.BuyCountType == ShopSc.BUY_COUNT_TYPE.TEN)
						{
							MagicSc.Instance.type = MagicSc.TYPE.TEN_A_HEART;
						}
						
					}
					GameSceneScript.Instance.EquipCoin();
				}
				else
				{
					GameSceneScript.Instance.EquipBox(ID);
					PopupControl.Instance.PopupDestroy();
				}




			}
			else if(ShopSc.Instance.BoxType == ShopSc.BOXTYPE.PROMOTE)
			{
				GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.BOX;
				if(SaveJewel > UserData.Jewel)
				{
					PopupControl.Instance.PopupDestroy();
					PopupControl.Instance.ExceptionPopup();
					return;
				}
				else
				{
					UserData.Jewel -= SaveJewel;
				}

				// The promote entry is looked up again from ShopSc's ID. After the purchase is
				// recorded, PromoteBtnChange updates the button that started it.
				PromoteBoxData data = DataReader.Instance.GetPromoteBoxData(ShopSc.Instance.BuyPromoteBoxID);
				DataManager.PromoteBoxBuy(data.BoxID);
				ShopSc.Instance.PromoteBtnChange(ShopSc.Instance.BuyPromoteBoxBtn, data);

				GameSceneScript.Instance.EquipCoin();
				PopupControl.Instance.PopupDestroy();
			}


		}
		//(2)	무기	
		else if(Type == 1)
		{
			// All success work sits inside the else branch, so this path needs no early return.
			if(SaveCost > UserData.Coin)
			{
				PopupControl.Instance.PopupDestroy();
				PopupControl.Instance.ExceptionPopup();
			}
			else
			{
				UserData.Coin -= SaveCost;


				GameSceneScript.Instance.EquipHand(ID);
				DataManager.BoxImplementCheckSave(ID, 0);

				//Control cash
				GameSceneScript.Instance.EquipCoin();
				PopupControl.Instance.PopupDestroy();
			}
			
		}
		//(4)	아이템 구매
		else if(Type == 3)
		{
			// In the coin tab the entry is an exchange: data.Cost jewels are spent, and
			// data.GetGoods coins are added to both the balance and the cumulative coin total.
			if(GameSceneScript.Instance.CoinTapState == GameSceneScript.CoinTapName.BOX)
			{
				ShopData data = DataReader.Instance.GetShopData(ID);
				if(UserData.Jewel >= data.Cost)
				{
					UserData.Jewel -= data.Cost;
					UserData.Coin += data.GetGoods;
					UserData.CumulativeCoin += data.GetGoods;
					GameSceneScript.Instance.EquipCoin();
					PopupControl.Instance.PopupDestroy();
				}
				else
				{
					PopupControl.Instance.PopupDestroy();
					PopupControl.Instance.ExceptionPopup();
				}
				

			}
			else if(GameSceneScript.Instance.CoinTapState == GameSceneScript.CoinTapName.A_Heart)
			{
				// In the A_Heart tab, the shop entry is matched by its position in ShopDataList,
				// and the matching product key is passed to the CashStoreScripts on the OK button.
				// No balance changes here and this popup stays open. Several positions share one
				// key. If no position matches, nothing happens.
				if(ID == DataReader.Instance.ShopDataList[5].ID)
				{
					OkBtn.GetComponent<CashStoreScripts>().RequestBuy("100heart");
				}
				else if(ID == DataReader.Instance.ShopDataList[6].ID)
				{
					OkBtn.GetComponent<CashStoreScripts>().RequestBuy("220heart");
				}
				else if(ID == DataReader.Instance.ShopDataList[7].ID)
				{
					OkBtn.GetComponent<CashStoreScripts>().RequestBuy("650heart");
				}
				else if(ID == DataReader.Instance.ShopDataList[8].ID)
				{
					OkBtn.GetComponent<CashStoreScripts>().RequestBuy("1400heart");
				}
				else if(ID == DataReader.Instance.ShopDataList[9].ID)
				{
					OkBtn.GetComponent<CashStoreScripts>().RequestBuy("7500heart");
				}
				else if(ID == DataReader.Instance.ShopDataList[32].ID) // 할부사용충전
				{
					OkBtn.GetComponent<CashStoreScripts>().RequestBuy("220heart");
				}
				else if(ID == DataReader.Instance.ShopDataList[33].ID) // 할부사용충전
				{
					OkBtn.GetComponent<CashStoreScripts>().RequestBuy("650heart");
				}
				else if(ID == DataReader.Instance.ShopDataList[34].ID) // 패키지
				{
					OkBtn.GetComponent<CashStoreScripts>().RequestBuy("5000package");
				}
				else if(ID == DataReader.Instance.ShopDataList[35].ID) // 패키지
				{
					OkBtn.GetComponent<CashStoreScripts>().RequestBuy("5000package");
				}
				else if(ID == DataReader.Instance.ShopDataList[36].ID) // 패키지
				{
					OkBtn.GetComponent<CashStoreScripts>().RequestBuy("10000package");
				}
			}
		}
	}

	private void BackClick(GameObject obj)
	{
		SoundManager.EffectPlaySound(obj, SoundManager.SoundType.BTN_BASE);
		PopupControl.Instance.PopupDestroy();
	}
}
