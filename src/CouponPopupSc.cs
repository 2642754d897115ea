/*
 * Redeems a typed coupon code. OK reads the input and calls DataManager.CouponUse with false to
 * classify it. Only for a usable code is it called again with true, after which the reward popup
 * opens and the reward is granted from the coupon's data. Used or unknown codes show a fading
 * message instead, and the input is emptied after every attempt.
 */
using UnityEngine;

public class CouponPopupSc : MonoBehaviour {

	public GameObject Backbtn;
	public GameObject OkBtn;
	public UIInput CodeInput;

	public UIAtlas GameItemAtlas;
	public UIAtlas StoreAtlas;
	public UIAtlas ItemAtlas;
	public UIAtlas BackAtlas;

	
	public GameObject GetItemPopup;
	public GameObject GetItemPopupOkBtn;
	public UISprite ItemImage;
	public UILabel ItemLabel;


	public UILabel ResultLael;


	// Use this for initialization
	void Start () {
	
		SetInfo();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void SetInfo()
	{
		UIEventListener.Get(Backbtn).onClick = BackBtnClick;
		UIEventListener.Get(OkBtn).onClick = OkBtnClick;
		UIEventListener.Get(GetItemPopupOkBtn).onClick = GetItemPopupOkBtnClick;
	}

	void BackBtnClick(GameObject obj)
	{
		PopupControl.Instance.PopupDestroy();
	}

	void OkBtnClick(GameObject obj)
	{
		GetItem();
	}

	private void GetItem()
	{
		string code = CodeInput.value;

		// The check runs again in each branch. A result outside 1 to 3 shows nothing but still
		// clears the input.
		if(DataManager.CouponUse(code, false) == 1){ // 사용가능 고오급 쿠폰
			DataManager.CouponUse(code, true);
			GetItemPopup.SetActive(true);
			ResultLael.gameObject.SetActive(false);
			GetItemPopupSetInfo(code);
		}
		else if(DataManager.CouponUse(code, false) == 2){ // 이미 사용 쿠폰
			Debug.Log("Coupon Use!!");
			ResultLael.text = "사용한 쿠폰 코드 입니다.";
			ResultLael.gameObject.SetActive(true);
			// Resetting the tween before playing restarts the fade on every press, even while the
			// previous message is still fading.
			ResultLael.GetComponent<TweenAlpha>().ResetToBeginning();
			ResultLael.GetComponent<TweenAlpha>().Play(true);
		}
		else if(DataManager.CouponUse(code, false) == 3){ // 없는 쿠폰
			Debug.Log("Coupon Nothing!!");
			ResultLael.text = "없는 쿠폰 코드 입니다.";
			ResultLael.gameObject.SetActive(true);
			ResultLael.GetComponent<TweenAlpha>().ResetToBeginning();
			ResultLael.GetComponent<TweenAlpha>().Play(true);
		}

		CodeInput.value = string.Empty; 
	}



	void GetItemPopupSetInfo(string code)
	{
		// The reward is granted here, after CouponUse(code, true). Types other than 1 to 4
		// leave the image and label from the last reward.
		CouponData data = DataReader.Instance.GetCouponData(code);
		//1 : 무기, 2 : 기타, 3 : 배경, 4 : 아이템
		if(data.GetItemType == 2){ // 기타(캐쉬)
			ItemImage.atlas = StoreAtlas;
			ShopData _data = DataReader.Instance.GetShopData(data.GetItemID);
			ItemImage.spriteName = _data.Image;
			ItemLabel.text = _data.Name;

			// Type 2 adds the shop entry's GetGoods to jewels and refreshes the displayed balance.
			UserData.Jewel += _data.GetGoods;
			GameSceneScript.Instance.EquipCoin();
		} else if(data.GetItemType == 3){ // 배경
			ItemImage.atlas = BackAtlas;
			BGData _data = DataReader.Instance.GetBGData(data.GetItemID);
			ItemImage.spriteName = _data.Image;
			ItemLabel.text = _data.Name;
			// The background is saved through DataManager, then the scene background is refreshed.
			DataManager.SaveEventBG(data.GetItemID);

			BackgroundSc.Instance.SetBackGround();
		} else if(data.GetItemType == 4){ // 아이템
			ItemImage.atlas = ItemAtlas;
			PromoteItemData _data = DataReader.Instance.GetPromoteItemData(data.GetItemID);
			ItemImage.spriteName = _data.Image;
			ItemLabel.text = _data.Name;

			DataManager.GetPromoteItem(data.GetItemID);
		} else if(data.GetItemType == 1){ // 무기
			ItemImage.atlas = GameItemAtlas;
			ImplementData _data = DataReader.Instance.GetImplementData(data.GetItemID);
			ItemImage.spriteName = _data.Image;
			ItemLabel.text = _data.Name;

			// The weapon is equipped as when it is bought in the shop.
			GameSceneScript.Instance.EquipHand(data.GetItemID);
		}
	}


	void GetItemPopupOkBtnClick(GameObject obj)
	{
		GetItemPopup.SetActive(false);
	}
}
