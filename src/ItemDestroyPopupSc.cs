/*
 * Confirms selling one item from the space screen for its listed coin cost. The opener calls
 * SetDestroyItemPopup to fill the icon, name and price. OK runs DeleteBtnClicked, which credits
 * coins for whichever of MySpaceManagerSc's SpaceSelectItem and SelectItem is set, removes that
 * item, checks a daily mission and closes.
 */
using UnityEngine;

public class ItemDestroyPopupSc : MonoBehaviour {

	private static ItemDestroyPopupSc _Instance;
	
	public UISprite Icon;
	public UILabel Name, ItemCost;
	public Transform CoinIcon;					// 쨍그랑 효과 넣어주기위해, 동전 아이콘을 따로 가져옴.
	public UIButtonMessage OKBtn, CancelBtn, XBtn;
	public int DeleteType;						// 0 : 창고 다이얼로그에서 삭제버튼 눌러서 아이템 제거, 1 : 창고에서 직접 길게눌러 아이템 제거(완성방)
	public int ItemID;

	public static ItemDestroyPopupSc Instance {
		get { if ( _Instance == null ) {
				_Instance = FindObjectOfType(typeof(ItemDestroyPopupSc)) as ItemDestroyPopupSc;
			}
			return _Instance;
		}
	}

	// Use this for initialization
	void Start () {
		// NGUI UIButtonMessage targets are set in code: Cancel and X both send CancelBtnClicked to
		// this object, and OK sends DeleteBtnClicked.
		CancelBtn.target = gameObject;
		CancelBtn.functionName = "CancelBtnClicked";

		XBtn.target = gameObject;
		XBtn.functionName = "CancelBtnClicked";

		OKBtn.target = gameObject;
		OKBtn.functionName = "DeleteBtnClicked";
	}

	public void SetDestroyItemPopup(int _itemID, int _deleteType) {
		DeleteType = _deleteType;
		ItemID = _itemID;

		Icon.spriteName = DataReader.Instance.GetItemData(ItemID).Image;
		Name.text = DataReader.Instance.GetItemData(ItemID).Name;
		ItemCost.text = "x"+DataReader.Instance.GetItemData(ItemID).Cost.ToString("N0");
		// Offsets the coin icon by the label's drawingDimensions.x so it follows the drawn price
		// text.
		CoinIcon.localPosition = new Vector3(-100+ItemCost.drawingDimensions.x,-91.5f);
	}

	public void CancelBtnClicked() {
		PopupControl.Instance.PopupDestroy();
	}

	public void DeleteBtnClicked() {
		// 창고에 있는 아이템 slot 목록에 드래그앤드랍으로 이동해서 제거시
		if ( MySpaceManagerSc.Instance.SpaceSelectItem != null ) {
			// The slot's ID string is parsed to an int to look up the price, and both the coin
			// balance and the cumulative total rise by it.
			MySpaceItemSc mSI = MySpaceManagerSc.Instance.SpaceSelectItem.GetComponent<MySpaceItemSc>();

			// 창고 아이템일 경우 가격 더해주기
			UserData.Coin+=DataReader.Instance.GetItemData(int.Parse(mSI.GetID())).Cost;
			UserData.CumulativeCoin+=DataReader.Instance.GetItemData(int.Parse(mSI.GetID())).Cost;
			GameSceneScript.Instance.EquipCoin();

			// 개봉방 slot 에서 제거
			mSI.Select.SetActive(false);
			// The slot is removed by the list index found for its ID, and then the selection, list
			// line and trash are cleared and the icons refreshed.
			mSI.DestroyEquipSlotItemID(mSI.GetListIndexID(mSI.GetID()));
			MySpaceManagerSc.Instance.SetSpaceListLine(false);
			MySpaceManagerSc.Instance.SpaceSelectItem = null;
			MySpaceManagerSc.Instance.SetTrash(false);

			MySpaceManagerSc.Instance.LiftIcon();
		}

		// This block runs independently of the one above, so if both selections are set the player
		// is paid for each.
		if (MySpaceManagerSc.Instance.SelectItem != null) {
			UISprite tSprite = MySpaceManagerSc.Instance.SelectItem.transform.FindChild("Select").GetComponent<UISprite>();
			tSprite.enabled = false;

			// The selected object's name holds the item ID, so it is parsed as an int.
			int itemID = int.Parse(MySpaceManagerSc.Instance.SelectItem.name);

			// 완성방에 있는 아이템일 경우 가격 더해주기.
			UserData.Coin+=DataReader.Instance.GetItemData(itemID).Cost;
			UserData.CumulativeCoin+=DataReader.Instance.GetItemData(itemID).Cost;
			GameSceneScript.Instance.EquipCoin();

			// Exactly one unit leaves UserData, and ReCreateItem then rebuilds the shown items.
			UserData.DeleteItem(int.Parse(MySpaceManagerSc.Instance.SelectItem.name),1);
			
			MySpaceManagerSc.Instance.SetSpaceListLine(false);
			MySpaceManagerSc.Instance.SelectItem = null;
			MySpaceManagerSc.Instance.SetTrash(false);
			
			MySpaceManagerSc.Instance.ReCreateItem();
			
			MySpaceManagerSc.Instance.LiftIcon();
		}
		
		// Mission 03 is checked on every OK, even when neither selection was set.
		MissionManager.OneDayMissionCheck(03,true);
		
		PopupControl.Instance.PopupDestroy();
	}
}
