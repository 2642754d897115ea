/*
 * Starts a real-money purchase through Store.Purchase. On success it adds the bought pack's
 * jewels, records package buys, refreshes the coin display and closes the popup.
 */
using UnityEngine;

public class CashStoreScripts : MonoBehaviour
{
	// 인앱 결제 요청
	public void RequestBuy(string product)
	{
		Store.Purchase(product, BuyResult);
	}

	// 결제 완료시 상품 지급 (실패시 팝업 유지)
	void BuyResult(bool paid)
	{
		if (!paid)
			return;

		// The product is looked up from ShopSc's BuyGoodsID when the callback runs, not from the
		// product string.
		ShopData data = DataReader.Instance.GetShopData(ShopSc.Instance.BuyGoodsID);
		UserData.Jewel += data.GetGoods;
		DataManager.SaveJewelCount(string.Empty);

		if (ShopSc.Instance.GoodsBuyType == ShopSc.GOODS_BUY_TYPE.PACKAGE)
		{
			DataManager.PackageItemBuy(data.ID);
			ShopSc.Instance.GetShopPackageBuy();
		}

		GameSceneScript.Instance.EquipCoin();
		PopupControl.Instance.PopupDestroy();
	}
}
