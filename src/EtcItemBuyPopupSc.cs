/*
 * Lets the player choose how many of a consumable shop item to buy, from 1 to 9999, and pays in
 * coins. SetInfo takes the item from ShopSc.SelectEctData and the arrows step the count. Update
 * re-reads the text field every frame, so typed and stepped values go through the same clamp and
 * SetCoin recomputes the price. OK checks TotalCost against coins, then saves the count with
 * DataManager.EtcItemSave.
 */
using UnityEngine;

public class EtcItemBuyPopupSc : MonoBehaviour {

	public GameObject OkBtn;
	public GameObject NoBtn;

	public UISprite Image;
	public UILabel Name;
	public UILabel Cost;

	public GameObject ArrowL;
	public GameObject ArrowR;
	public UIInput CountInput;

	public ShopEtcData data;
	public int UseCount = 1;
	public int TotalCost = 1;
	// Use this for initialization
	void Start () {
	
		SetInfo();
	}
	
	// Update is called once per frame
	void Update () {
	
		// Empty input is skipped, so UseCount keeps its last value while the field is blank.
		// Typing 0 becomes 1 and typing 12000 becomes 9999.
		if(!string.IsNullOrEmpty(CountInput.value))
		{
			UseCount = int.Parse(CountInput.value);
			if(UseCount <= 1)
			{
				UseCount = 1;
			}

			if(UseCount >= 9999)
			{
				UseCount = 9999;
			}

			CountInput.value = UseCount.ToString();

			SetCoin();
		}
		
	}

	void SetInfo()
	{
		data = ShopSc.Instance.SelectEctData;
		Image.spriteName = data.Image;
		Name.text = data.Name;

		CountInput.value = UseCount.ToString();
		GameManager.UISpriteSnap(Image.gameObject);

		SetCoin();
		
		UIEventListener.Get(OkBtn).onClick = OkBtnClick;
		UIEventListener.Get(NoBtn).onClick = NoBtnClick;
		
		UIEventListener.Get(ArrowL).onClick = ArrowLClick;
		UIEventListener.Get(ArrowR).onClick = ArrowRClick;
	}



	void OkBtnClick(GameObject obj)
	{
		if(TotalCost > UserData.Coin)
		{
			// A shortfall sets A_Heart for ExceptionPopup's message and opens that popup while
			// this one stays open.
			GameSceneScript.Instance.CoinTapState = GameSceneScript.CoinTapName.A_Heart;
			PopupControl.Instance.ExceptionPopup();
		}
		else
		{
			UserData.Coin -= TotalCost;
			GameSceneScript.Instance.EquipCoin();
			DataManager.EtcItemSave(data.ID, UseCount);
			GameSceneScript.Instance.AutoItemSetInfo();
			PopupControl.Instance.PopupDestroy();
		}
	}

	void NoBtnClick(GameObject obj)
	{
		PopupControl.Instance.PopupDestroy();
	}

	void ArrowLClick(GameObject obj)
	{
		if(string.IsNullOrEmpty(CountInput.value))
		{
			// Empty text counts as 1, so the left arrow gives 1 and the right arrow gives 2.
			UseCount = 1;
		}
		else
		{
			UseCount = int.Parse(CountInput.value);
		}
		
		UseCount --;
		if(UseCount <= 1)
		{
			UseCount = 1;
		}
		
		CountInput.value = UseCount.ToString();

		SetCoin();
	}

	void ArrowRClick(GameObject obj)
	{
		if(string.IsNullOrEmpty(CountInput.value))
		{
			UseCount = 1;
		}
		else
		{
			UseCount = int.Parse(CountInput.value);
		}
		
		UseCount ++;
		if(UseCount >= 9999)
		{
			UseCount = 9999;
		}

		CountInput.value = UseCount.ToString();

		SetCoin();
	}

	void SetCoin()
	{
		// Adds data.Cost once per unit: a cost of 150 and a count of 3 give 450. When that exceeds
		// the coin balance, NGUI's [FF3636]...[-] color tags tint the price red.
		TotalCost = 0;
		
		for(int i = 0; i < UseCount; i ++)
		{
			TotalCost += data.Cost;
		}
		
		
		if(TotalCost > UserData.Coin)
		{
			Cost.text = "[FF3636]" + TotalCost.ToString("N0") + "[-]";
		}
		else
		{
			Cost.text = TotalCost.ToString("N0") + string.Empty;
		}
	}
}
