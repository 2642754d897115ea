/*
 * Handles one promote equipment slot. UISetInfo(null) unequips the slot: it hides the slot and its
 * mirrored images in GameSceneScript, clears every matching piSlot entry of the current box in
 * both UserData and DataManager, and hides the Equip marker in PromoteSc's list. A non-null item
 * is equipped only when its Type matches the slot's Type. Equipping writes the piSlot at this
 * slot's index, updates all three displays, and consumes PromoteSc.SelectBoxItem.
 */
using UnityEngine;

public class PromoteItemSlotSc : MonoBehaviour {
	
	/// <summary>
	/// index addresses this slot in BoxPromoteImage, PromoteEquipSlotList and piSlot. An ID of 0
	/// means the slot is empty.
	/// </summary>
	public int index;
	public int ID;
	public int Type;
	public UISprite Image;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UISetInfo(PromoteItemData data)
	{
		if (data == null) // 아이템 해제
		{
			transform.FindChild("Item").gameObject.SetActive(false);
			
			GameSceneScript.Instance.BoxPromoteImage[index].gameObject.SetActive(false);
			GameSceneScript.Instance.BoxPromoteImage[index].spriteName = null;
			
			GameSceneScript.Instance.PromoteEquipSlotList[index].transform.FindChild("Item").GetComponent<UISprite>().spriteName = null;
			GameSceneScript.Instance.PromoteEquipSlotList[index].transform.FindChild("type").gameObject.SetActive(true);

			// Clears every piSlot entry holding this ID, not only the one at index.
			for (int i=0; i<UserData.bLevel[UserData.PromoteBoxIndex].piSlot.Count; i++)
			{
				if (UserData.bLevel[UserData.PromoteBoxIndex].piSlot[i].ID == ID)
				{
					UserData.bLevel[UserData.PromoteBoxIndex].piSlot[i].ID = 0;
					UserData.bLevel[UserData.PromoteBoxIndex].piSlot[i].Type = 0;
					UserData.bLevel[UserData.PromoteBoxIndex].piSlot[i].Name = string.Empty;
					
					DataManager.Instance.UserBoxLevel[UserData.PromoteBoxIndex].piSlot[i].ID = 0;
					DataManager.Instance.UserBoxLevel[UserData.PromoteBoxIndex].piSlot[i].Type = 0;
					DataManager.Instance.UserBoxLevel[UserData.PromoteBoxIndex].piSlot[i].Name = string.Empty;
				}
			}
			
			// BoxItemList is read at the same position as the matching entry in
			// UserData.PromoteItemList.
			for (int i=0; i<UserData.PromoteItemList.Count; i++)
			{
				if (UserData.PromoteItemList[i].ID == ID)
				{
					PromoteSc.Instance.BoxItemList[i].transform.FindChild("Equip").gameObject.SetActive(false);
				}
			}
			
			ID = 0;
		}
		else
		{
			// An item of another type is ignored and the slot is left unchanged.
			if (Type != data.Type)
			{
				return;
			}
			
			// Offering the item already equipped does nothing. A different item overwrites the
			// current one.
			if (ID == 0 || ID != data.ID) // 슬롯에 아무것도 안끼워져 있는 상태
			{
				ID = data.ID;
				
				UserData.bLevel[UserData.PromoteBoxIndex].piSlot[index].ID = data.ID;
				UserData.bLevel[UserData.PromoteBoxIndex].piSlot[index].Type = data.Type;
				UserData.bLevel[UserData.PromoteBoxIndex].piSlot[index].Name = data.Name;
				
				transform.FindChild("Item").gameObject.SetActive(true);
				transform.FindChild("Item").GetComponent<UISprite>().spriteName = data.Image;
				transform.FindChild("Select").gameObject.SetActive(false);
				
				GameSceneScript.Instance.BoxPromoteImage[index].gameObject.SetActive(true);
				GameSceneScript.Instance.BoxPromoteImage[index].spriteName = data.Image;
				
				GameSceneScript.Instance.PromoteEquipSlotList[index].transform.FindChild("Item").GetComponent<UISprite>().spriteName = data.Image;
				GameSceneScript.Instance.PromoteEquipSlotList[index].transform.FindChild("type").gameObject.SetActive(false);

				// Requires PromoteSc.SelectBoxItem to be set. It is cleared afterwards so the next
				// pick starts fresh.
				PromoteSc.Instance.SelectBoxItem.transform.FindChild("Equip").gameObject.SetActive(true);
				PromoteSc.Instance.SelectBoxItem.transform.FindChild("Select").GetComponent<UISprite>().enabled = false;
				PromoteSc.Instance.SelectBoxItem = null;
			}
		}
	}
}
